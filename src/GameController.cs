/*
 * Central static hub for the campaign: fixed tables describe the 80 missions and the equipment
 * prices and unlock missions, while the progress state lives in GameData. missionIndex, carType,
 * gunType, rocketType and the level-list properties read GameData directly, so assigning through
 * them changes GameData. After a mission, completeCurrentMission records stars, advances the
 * unlock frontier and the mission pointer, and sets the end-game hint and the rate and offer
 * flags. loadNextScene then picks nextLevel from gameMode and the mission table and opens the
 * loading scene; loadingSceneToNextScene finally loads nextLevel.
 */
using System;
using UnityEngine;

public class GameController
{
    public const int CHAPTER_AMOUNTS = 8;
    /// <summary>
    /// Missions per chapter; getChapterIndex and the chapter-complete hint divide by it, so mission
    /// 23 falls in chapter 2.
    /// </summary>
    public const int CHAPTER_MISSION_AMOUNTS = 10;
    /// <summary>
    /// Top upgrade level; the UpgradeAll methods write this value into every level cell they touch.
    /// </summary>
    public const int MAX_LV_ITEM = 5;
    public const int DAILY_BONUS_CYCLE = 5;
    /// <summary>
    /// Scene codes in chapterMissionData below this value select a gunner scene; codes at or above
    /// it select a highway variant after subtracting it.
    /// </summary>
    public const int G_SCENE_AMOUNTS = 4;
    public const int H_SCENE_AMOUNTS = 4;
    public const int LIMITED_TIME_OFFER_AMOUNTS = 1;
    public const int lotteryOnceMorePrice = 3600;
    public const int PROPERTY_LEVEL_AMOUNTS = 6;
    public const int RATE_COUNT = 5;
    /// <summary>
    /// isRocketCarportUnlocked compares GameData.unlockedMission against this value, which also
    /// gates the carport in both scene loaders.
    /// </summary>
    public const int RocketCarportUnlockedMission = 2;
    public const int saveMeBasePrice = 200;
    /// <summary>
    /// Scene build indices passed to Application.LoadLevel: gunner scenes run from
    /// SCENE_GUNNER_START to SCENE_GUNNER_START + G_SCENE_AMOUNTS - 1, that is 4 to 7, while every
    /// highway variant shares index 3 and is told apart by H_SceneIndex.
    /// </summary>
    public const int SCENE_CARPORT = 1;
    public const int SCENE_GUNNER_START = 4;
    public const int SCENE_HIGH_WAY = 3;
    public const int SCENE_LOADING = 2;
    public const int SCENE_MENU = 0;
    public const int speedUpBasePrice = 1500;
    public const int speedUpBasePrice_factor_b = 500;
    public static bool isHmode = false;
    /// <summary>
    /// updateEndGameUnlockHint fires for a car when unlockedMission equals its entry plus one; an
    /// entry of -1 needs unlockedMission 0, which the increment in completeCurrentMission does not
    /// yield from a non-negative start.
    /// </summary>
    public static int[] carMissionLockList = new int[] { -1, 13, 27, 41, 57 };
    public static string[] carNameList = new string[] { "Traveler", "Wanderer", "Revenger", "Executor", "Dominator" };
    public static int[] carPriceList = new int[] { 0, 20000, 64000, 160000, 300000 };
    public static int[] carPriceList_LockedExtra = new int[] { 0, 10000, 32000, 80000, 150000 };
    /// <summary>
    /// Indexed [car, level, property] with five cars, five levels and three properties; each
    /// level's price is the first level's price times the level number, e.g. 800, 1600, 2400 for
    /// car 0.
    /// </summary>
    public static int[,,] carUpgradePriceList = new int[,,] {
        { { 800, 800, 400 }, { 1600, 1600, 800 }, { 2400, 2400, 1200 }, { 3200, 3200, 1600 }, { 4000, 4000, 2000 } },
        { { 1600, 1600, 800 }, { 3200, 3200, 1600 }, { 4800, 4800, 2400 }, { 6400, 6400, 3200 }, { 8000, 8000, 4000 } },
        { { 4800, 4800, 2400 }, { 9600, 9600, 4800 }, { 14400, 14400, 7200 }, { 19200, 19200, 9600 }, { 24000, 24000, 12000 } },
        { { 12000, 12000, 6000 }, { 24000, 24000, 12000 }, { 36000, 36000, 18000 }, { 48000, 48000, 24000 }, { 60000, 60000, 30000 } },
        { { 20000, 20000, 10000 }, { 40000, 40000, 20000 }, { 60000, 60000, 30000 }, { 80000, 80000, 40000 }, { 100000, 100000, 50000 } }
     };
    /// <summary>
    /// Scene code for each of the 80 missions in order: codes 0 to 3 pick a gunner scene and codes
    /// 4 to 7 pick highway variant code minus 4, as loadNextScene, isMissionGunner and the
    /// level-index counters read it.
    /// </summary>
    private static int[] chapterMissionData = new int[] { 
        0, 4, 1, 6, 0, 4, 1, 0, 6, 1, 5, 0, 6, 2, 4, 0, 6, 1, 4, 2, 
        4, 2, 7, 1, 5, 3, 5, 2, 6, 2, 7, 3, 5, 0, 6, 3, 4, 2, 7, 1, 
        7, 2, 5, 3, 4, 0, 7, 3, 6, 1, 5, 3, 6, 0, 7, 2, 4, 1, 5, 3, 
        4, 1, 7, 3, 5, 2, 6, 0, 7, 3, 5, 2, 6, 0, 7, 3, 4, 1, 5, 2
     };
    public static int[] chapterUnlockNeedStarCount = new int[] { 0, 10, 23, 52, 65, 89, 97, 100 };
    /// <summary>
    /// Snapshot of the mission just completed, taken in completeCurrentMission before missionIndex
    /// advances; isFinalMission reads it because missionIndex may already point at the next
    /// mission.
    /// </summary>
    private static int currentMission;
    public static int[] dailyBonusMoneyList = new int[] { 3000, 6000, 9000, 11984, 15000 };
    /// <summary>
    /// Cleared on every completeCurrentMission and set by updateEndGameUnlockHint only when that
    /// call moves the unlock frontier.
    /// </summary>
    public static string endGameUnlockHint = string.Empty;
    public static string endGameUnlockHint_Car = "New Vehicle Unlocked!";
    public static string endGameUnlockHint_Gun = "New Machine Gun Unlocked!";
    public static string endGameUnlockHint_Level = "LEVEL n Complete!";
    public static string endGameUnlockHint_Rocket = "New  Heavy Weapon Unlocked!";
    public static int G_SceneIndex;
    public static GameMode gameMode;
    public static int gameOverCount;
    public static int[] gunMissionLockList = new int[] { -1, 10, 22, 32, 44 };
    public static string[] gunNameList = new string[] { "Ael.30", "XA325 Minigun", "N28 Shootgun", "15mm Smartgun", "CM120 Gat." };
    public static int[] gunPriceList = new int[] { 0, 12000, 36000, 72000, 150000 };
    public static int[] gunPriceList_LockedExtra = new int[] { 0, 6000, 18000, 36000, 75000 };
    /// <summary>
    /// Indexed [gun, level, property slot] with eight slots per level; like the car table, each
    /// level is a multiple of the first level's prices.
    /// </summary>
    public static int[,,] gunUpgradePriceList = new int[,,] {
        { { 0, 150, 450, 0, 0, 300, 100, 0 }, { 0, 300, 900, 0, 0, 600, 200, 0 }, { 0, 450, 1350, 0, 0, 900, 300, 0 }, { 0, 600, 1800, 0, 0, 1200, 400, 0 }, { 0, 750, 2250, 0, 0, 1500, 500, 0 } },
        { { 0, 300, 900, 0, 0, 600, 200, 0 }, { 0, 600, 1800, 0, 0, 1200, 400, 0 }, { 0, 900, 2700, 0, 0, 1800, 600, 0 }, { 0, 1200, 3600, 0, 0, 2400, 800, 0 }, { 0, 1500, 4500, 0, 0, 3000, 1000, 0 } },
        { { 0, 900, 2700, 0, 0, 1800, 600, 0 }, { 0, 1800, 5400, 0, 0, 3600, 1200, 0 }, { 0, 2700, 8100, 0, 0, 5400, 1800, 0 }, { 0, 3600, 10800, 0, 0, 7200, 2400, 0 }, { 0, 4500, 13500, 0, 0, 9000, 3000, 0 } },
        { { 0, 1800, 5400, 0, 0, 3600, 1200, 0 }, { 0, 3600, 10800, 0, 0, 7200, 2400, 0 }, { 0, 5400, 16200, 0, 0, 10800, 3600, 0 }, { 0, 7200, 21600, 0, 0, 14400, 4800, 0 }, { 0, 9000, 27000, 0, 0, 18000, 6000, 0 } },
        { { 0, 3750, 11250, 0, 0, 7500, 2500, 0 }, { 0, 7500, 22500, 0, 0, 15000, 5000, 0 }, { 0, 11250, 33750, 0, 0, 22500, 7500, 0 }, { 0, 15000, 45000, 0, 0, 30000, 10000, 0 }, { 0, 18750, 56250, 0, 0, 37500, 12500, 0 } }
     };
    public static int H_SceneIndex;
    public static bool isAddTutorial = true;
    public static bool isAndroidPlatform;
    public static bool isDirectToOver = false;
    public static bool isDirectToOver_Win = true;
    public static bool isHomePressPauseGame = true;
    private static bool isInit;
    public static bool isLog = false;
    public static bool isLogWarning = true;
    public static bool isParseData = true;
    public static bool isParseFromFileStream = false;
    public static bool isPropertyGetFromDataStore = true;
    public static bool isResult3stars = true;
    public static bool isSaveData = true;
    public static int[,] itemBuyCountList = new int[,] { { 5, 10, 20 }, { 5, 10, 20 }, { 5, 10, 20 } };
    public static int[,] itemPriceList = new int[,] { { 20000, 38000, 72000 }, { 18000, 34200, 64800 }, { 12000, 22800, 43200 } };
    public static int limitedTimeOfferIndex;
    public static int[,] limitedTimeOfferItemCountList = new int[,] { { 45, 50, 75 } };
    public static int[,] limitedTimeOfferItemPriceList = new int[,] { { 108000, 108000, 108000 } };
    public static int[,] limitedTimeOfferItemPriceList_Old = new int[,] { { 180000, 180000, 180000 } };
    /// <summary>
    /// Missions whose completion opens a limited-time offer; position i here matches
    /// GameData.hasLimitedTimeOfferShowedList[i] and row i of the offer tables.
    /// </summary>
    public static int[] limitedTimeOfferShowMissionList = new int[] { 4 };
    public static int mainMenuOutMode;
    /// <summary>
    /// One bonus per mission, 80 entries in mission order.
    /// </summary>
    public static int[] missionBonusList = new int[] { 
        100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 800, 850, 900, 950, 1000, 1050, 
        1100, 1150, 1350, 1500, 1300, 1350, 1400, 1450, 1500, 1550, 1600, 1650, 1850, 2000, 1800, 1850, 
        1900, 1950, 2000, 2250, 2100, 2150, 2350, 2500, 2300, 2350, 2400, 2450, 2500, 2750, 2600, 2650, 
        2850, 3000, 2800, 2850, 2900, 2950, 3000, 3250, 3100, 3150, 3350, 3500, 3300, 3350, 3400, 3500, 
        3550, 3650, 3650, 3800, 3900, 4000, 3800, 3850, 3900, 3950, 4000, 4050, 4100, 4150, 4200, 4250
     };
    /// <summary>
    /// One flag per mission, 80 entries in mission order.
    /// </summary>
    public static bool[] missionNightModeList = new bool[] { 
        false, false, false, false, false, false, false, true, true, false, false, false, false, true, true, false, false, false, false, true, 
        true, false, false, false, false, true, true, false, false, false, false, true, true, false, false, false, false, true, true, false, 
        false, false, false, true, true, false, false, false, false, true, true, false, false, false, false, true, true, false, false, false, 
        false, true, true, false, false, false, false, true, true, false, false, false, false, true, true, false, false, false, false, true
     };
    /// <summary>
    /// Scene handed from the load methods to loadingSceneToNextScene; each loader sets it before
    /// opening SCENE_LOADING.
    /// </summary>
    public static int nextLevel;
    /// <summary>
    /// When set, purchased coins go to this handler instead of straight into GameData.money, and
    /// saving is left to it.
    /// </summary>
    public static OnBuyMoney onBuyMoney;
    /// <summary>
    /// Position i here matches GameData.hasMissionRateList[i], which records that the prompt for
    /// that mission was already armed.
    /// </summary>
    public static int[] rateHintMissionList = new int[] { 2, 11, 17, 25, 35 };
    public static int[] rocketMissionLockList = new int[] { 1, 14, 24, 34, 48 };
    public static string[] rocketNameList = new string[] { "Rocket Launcher", "Flamethrower", "Tesla Coil", "Laser Cleaver", "Shockwaver" };
    public static int[] rocketPowerStars = new int[] { 1, 3, 2, 5, 4 };
    public static int[] rocketPriceList = new int[] { 5000, 15000, 30000, 60000, 120000 };
    public static int[] rocketPriceList_LockedExtra = new int[] { 0, 7500, 15000, 30000, 60000 };
    public static int[] rocketRangeStars = new int[] { 3, 2, 4, 1, 5 };
    public static int[,,] rocketUpgradePriceList = new int[,,] {
        { { 360, 0, 600, 120, 0, 120, 0, 0 }, { 720, 0, 1200, 240, 0, 240, 0, 0 }, { 1080, 0, 1800, 360, 0, 360, 0, 0 }, { 1440, 0, 2400, 480, 0, 480, 0, 0 }, { 1800, 0, 3000, 600, 0, 600, 0, 0 } },
        { { 500, 375, 1125, 0, 500, 0, 0, 0 }, { 1000, 750, 2250, 0, 1000, 0, 0, 0 }, { 1500, 1125, 3375, 0, 1500, 0, 0, 0 }, { 2000, 1500, 4500, 0, 2000, 0, 0, 0 }, { 2500, 1875, 5625, 0, 2500, 0, 0, 0 } },
        { { 1800, 0, 4500, 0, 1800, 0, 0, 900 }, { 2400, 0, 6000, 0, 2400, 0, 0, 1200 }, { 3000, 0, 7500, 0, 3000, 0, 0, 1500 }, { 3600, 0, 9000, 0, 3600, 0, 0, 1800 }, { 4200, 0, 10500, 0, 4200, 0, 0, 2100 } },
        { { 2000, 2000, 5000, 1000, 0, 0, 0, 0 }, { 4000, 4000, 10000, 2000, 0, 0, 0, 0 }, { 6000, 6000, 15000, 3000, 0, 0, 0, 0 }, { 8000, 8000, 20000, 4000, 0, 0, 0, 0 }, { 10000, 10000, 25000, 5000, 0, 0, 0, 0 } },
        { { 4000, 0, 9000, 4000, 0, 0, 0, 3000 }, { 8000, 0, 18000, 8000, 0, 0, 0, 6000 }, { 12000, 0, 27000, 12000, 0, 0, 0, 9000 }, { 16000, 0, 36000, 16000, 0, 0, 0, 12000 }, { 20000, 0, 45000, 20000, 0, 0, 0, 15000 } }
     };
    public static bool willAutoShowLimitedTimeOffer = false;
    public static bool willAutoShowRateDialog = false;

    public static void buyMoney(int index)
    {
        // When Platform.callBilling returns false, the coins are credited here through
        // onSuccessBuyMoney; a true result credits nothing in this method.
        if (!Platform.callBilling(index))
        {
            onSuccessBuyMoney(index);
        }
    }

    public static void checkShowRateDialog(int mission)
    {
        // Cleared first so the flag is true only for the mission just checked; each listed mission
        // arms it at most once, so replaying mission 11 leaves it false.
        willAutoShowRateDialog = false;
        for (int i = 0; i < rateHintMissionList.Length; i++)
        {
            if ((rateHintMissionList[i] == mission) && !GameData.hasMissionRateList[i])
            {
                willAutoShowRateDialog = true;
                GameData.hasMissionRateList[i] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Unlike the rate check, the flag is never cleared here, so a true from an earlier call stays
    /// set when nothing matches.
    /// </summary>
    public static void checkShowLimitedTimeOffer(int mission)
    {
        for (int i = 0; i < limitedTimeOfferShowMissionList.Length; i++)
        {
            if ((limitedTimeOfferShowMissionList[i] == mission) && !GameData.hasLimitedTimeOfferShowedList[i])
            {
                // On the first completion of a listed mission, this records which offer is live,
                // starts the platform timer and clears the bought flags for the new offer.
                willAutoShowLimitedTimeOffer = true;
                GameData.hasLimitedTimeOfferShowedList[i] = true;
                limitedTimeOfferIndex = i;
                Platform.startTimeLimitedOffer();
                for (int j = 0; j < GameData.currentLimitedTimeOfferBoughtList.Length; j++)
                {
                    GameData.currentLimitedTimeOfferBoughtList[j] = false;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Expects missionIndex to still name the mission just played. currentMission is snapshotted
    /// first and the offer and rate checks use the played mission; the frontier advances only when
    /// the played mission is the frontier, so replays leave it alone; stars only ever rise; and
    /// missionIndex moves on last. Example: finishing mission 9 with unlockedMission 9 raises it to
    /// 10, and with no equipment matching, the hint becomes "LEVEL 1 Complete!".
    /// </summary>
    public static void completeCurrentMission(int starCount)
    {
        currentMission = missionIndex;
        endGameUnlockHint = string.Empty;
        checkShowLimitedTimeOffer(missionIndex);
        checkShowRateDialog(missionIndex);
        if (GameData.unlockedMission == missionIndex)
        {
            Platform.flurryEvent_onUnlockMission(GameData.unlockedMission, (int) GameQuality.qualityLevel);
            GameData.unlockedMission++;
            updateEndGameUnlockHint(GameData.unlockedMission);
        }
        if (GameData.missionStarList[missionIndex] < starCount)
        {
            GameData.missionStarList[missionIndex] = starCount;
        }
        // Stops the pointer at 80, one past the last of the 80 missions numbered 0 to 79.
        if (missionIndex < 80)
        {
            missionIndex++;
        }
    }

    public static int getCareerLevel()
    {
        return missionIndex;
    }

    public static CarProperty getCarProperty(int carIndex)
    {
        // Reads the car's level row out of carLevelList and passes it with the index to
        // PropertyData to build the combined property set.
        int[] carLv = MathHelper.get2DArrayLine<int>(carLevelList, carIndex);
        return PropertyData.getAllCarProperty(carIndex, carLv);
    }

    public static int getChapterIndex()
    {
        return (missionIndex / CHAPTER_MISSION_AMOUNTS);
    }

    public static CarProperty getCurrentCarProperty()
    {
        int[] carLv = MathHelper.get2DArrayLine<int>(carLevelList, carType);
        return PropertyData.getAllCarProperty(carType, carLv);
    }

    public static WeaponProperty getCurrentGunProperty()
    {
        int[] gunLv = MathHelper.get2DArrayLine<int>(gunLevelList, gunType);
        return PropertyData.getAllGunProperty(gunType, gunLv);
    }

    public static WeaponProperty getCurrentRocketProperty()
    {
        int[] rocketLv = MathHelper.get2DArrayLine<int>(rocketLevelList, rocketType);
        return PropertyData.getAllRocketProperty(rocketType, rocketLv);
    }

    /// <summary>
    /// Counts gunner codes from mission 0 through missionIndex inclusive and subtracts one, giving
    /// the current mission's position among gunner missions. Example: missionIndex 2 sees codes 0,
    /// 4, 1, so two gunner missions and a result of 1; the result is -1 when none so far were
    /// gunner missions.
    /// </summary>
    public static int getGunnerLevelIndex()
    {
        int gunnerCount = 0;
        for (int i = 0; i <= missionIndex; i++)
        {
            if (chapterMissionData[i] < G_SCENE_AMOUNTS)
            {
                gunnerCount++;
            }
        }
        return (gunnerCount - 1);
    }

    public static WeaponProperty getGunProperty(int gunIndex)
    {
        int[] gunLv = MathHelper.get2DArrayLine<int>(gunLevelList, gunIndex);
        return PropertyData.getAllGunProperty(gunIndex, gunLv);
    }

    /// <summary>
    /// Mirror of getGunnerLevelIndex for codes 4 and up: missionIndex 1 sees codes 0 and 4 and
    /// returns 0, while missionIndex 0 returns -1.
    /// </summary>
    public static int getHighwayLevelIndex()
    {
        int highwayCount = 0;
        for (int i = 0; i <= missionIndex; i++)
        {
            if (chapterMissionData[i] >= G_SCENE_AMOUNTS)
            {
                highwayCount++;
            }
        }
        return (highwayCount - 1);
    }

    public static int getMissionStar(int _missionIndex)
    {
        return GameData.missionStarList[_missionIndex];
    }

    public static WeaponProperty getRocketProperty(GreatWeaponType type)
    {
        int[] rocketLv = MathHelper.get2DArrayLine<int>(rocketLevelList, (int) type);
        return PropertyData.getAllRocketProperty((int) type, rocketLv);
    }

    public static WeaponProperty getRocketProperty(int rocketIndex)
    {
        int[] rocketLv = MathHelper.get2DArrayLine<int>(rocketLevelList, rocketIndex);
        return PropertyData.getAllRocketProperty(rocketIndex, rocketLv);
    }

    public static int getSaveMePrice(int hasSaveMeCount)
    {
        // Rises by 5000 per earlier save-me: 10000, 15000 and 20000 for counts 0, 1 and 2.
        return (10000 + (hasSaveMeCount * 5000));
    }

    public static int getUnlockedMission()
    {
        return GameData.unlockedMission;
    }

    public static bool hasCurrentMissionFreeLottery()
    {
        return GameData.hasMissionFreeLotteryList[missionIndex];
    }

    public static void init()
    {
        // isInit makes repeated calls no-ops; Platform.init runs before GameData.init, and billing
        // is created only after saved data is loaded.
        if (!isInit)
        {
            isInit = true;
            Platform.init();
            isAndroidPlatform = Application.platform == RuntimePlatform.Android;
            GameData.init();
            Platform.createBilling();
            // Points limitedTimeOfferIndex at the first offer already reached but not yet shown,
            // without arming willAutoShowLimitedTimeOffer.
            for (int i = 0; i < limitedTimeOfferShowMissionList.Length; i++)
            {
                if ((limitedTimeOfferShowMissionList[i] <= GameData.unlockedMission) && !GameData.hasLimitedTimeOfferShowedList[i])
                {
                    limitedTimeOfferIndex = i;
                    break;
                }
            }
        }
    }

    public static bool isEndlessModeUnlocked()
    {
        // True once the first chapter's ten missions are cleared.
        return (GameData.unlockedMission >= 10);
    }

    private static bool isEquipmentUnlocked(bool[] boughtList, int[] missionLockList, int currentUnlockMission)
    {
        // True when some unbought item's lock mission is the one just completed, so its entry plus
        // one equals the new frontier; e.g. gun entry 10 with unlockedMission 11 and gun 1
        // unbought gives true. Owned items are skipped, and missionLockList must be at least as
        // long as boughtList.
        for (int i = 0; i < boughtList.Length; i++)
        {
            if (!boughtList[i] && ((missionLockList[i] + 1) == currentUnlockMission))
            {
                return true;
            }
        }
        return false;
    }

    public static bool isFinalMission()
    {
        // Reads the completed-mission snapshot; 79 is the last of the 80 missions.
        return (currentMission >= 79);
    }

    public static bool isHandLandItemUnlocked()
    {
        return (GameData.unlockedMission >= 4);
    }

    public static bool isMissionGunner(int mission)
    {
        return (chapterMissionData[mission] < G_SCENE_AMOUNTS);
    }

    public static bool isRocketCarportUnlocked()
    {
        return (GameData.unlockedMission >= RocketCarportUnlockedMission);
    }

    public static void loadCarportScene()
    {
        nextLevel = SCENE_CARPORT;
        // Until the carport is unlocked, this falls back to the menu, still by way of the loading
        // scene.
        if (!isRocketCarportUnlocked())
        {
            nextLevel = SCENE_MENU;
        }
        UISwitcher.instance.loadScene(SCENE_LOADING);
    }

    public static void loadingSceneToNextScene()
    {
        Application.LoadLevel(nextLevel);
    }

    public static void loadMenuScene()
    {
        nextLevel = SCENE_MENU;
        UISwitcher.instance.loadScene(SCENE_LOADING);
    }

    public static void loadNextScene()
    {
        int level = Application.loadedLevel;
        // From the menu, an unlocked carport always comes first, whatever the game mode.
        if ((level == SCENE_MENU) && isRocketCarportUnlocked())
        {
            nextLevel = SCENE_CARPORT;
        }
        else if (gameMode == GameMode.ORIGINAL)
        {
            // Example: missionIndex 1 has code 4, giving H_SceneIndex 0 and scene 3; missionIndex
            // 2 has code 1, giving G_SceneIndex 1 and scene 5.
            int sceneIndex = chapterMissionData[missionIndex];
            if (sceneIndex >= G_SCENE_AMOUNTS)
            {
                H_SceneIndex = sceneIndex - G_SCENE_AMOUNTS;
                nextLevel = SCENE_HIGH_WAY;
            }
            else
            {
                G_SceneIndex = sceneIndex;
                nextLevel = SCENE_GUNNER_START + G_SceneIndex;
            }
        }
        else if (gameMode == GameMode.ENDLESS_G_H)
        {
            // Alternates by the scene just left: after any gunner scene (index 4 or more) a random
            // highway variant follows, otherwise a random gunner scene; the integer Random.Range
            // excludes its upper bound, giving 0 to 3.
            if (level >= SCENE_GUNNER_START)
            {
                H_SceneIndex = UnityEngine.Random.Range(0, H_SCENE_AMOUNTS);
                nextLevel = SCENE_HIGH_WAY;
            }
            else
            {
                G_SceneIndex = UnityEngine.Random.Range(0, G_SCENE_AMOUNTS);
                nextLevel = SCENE_GUNNER_START + G_SceneIndex;
            }
        }
        else if (gameMode == GameMode.ENDLESS_G)
        {
            G_SceneIndex = UnityEngine.Random.Range(0, G_SCENE_AMOUNTS);
            nextLevel = SCENE_GUNNER_START + G_SceneIndex;
        }
        else if (gameMode == GameMode.ENDLESS_H)
        {
            H_SceneIndex = UnityEngine.Random.Range(0, H_SCENE_AMOUNTS);
            nextLevel = SCENE_HIGH_WAY;
        }
        // If gameMode matches no branch, nextLevel keeps whatever value it held before this call.
        UISwitcher.instance.loadScene(SCENE_LOADING);
        Platform.instance.CloseBanner();
    }

    public static void onSuccessBuyMoney(int index)
    {
        int coin = Platform.COINS_ADD[index];
        // Pack indices above 2 also set the isAdFree preference to 1.
        if (index > 2)
        {
            PlayerPrefs.SetInt("isAdFree", 1);
        }
        if (onBuyMoney != null)
        {
            onBuyMoney(coin);
        }
        else
        {
            // Without a handler, coins are added and all data saved at once.
            GameData.money += coin;
            GameData.saveAllData();
        }
    }

    public static void AddItems(int _hp_num, int _mine_num, int _grenade_num)
    {
        // Only adjusts counts; nothing is saved here, so each caller shown saves afterwards.
        GameData.healthBags += _hp_num;
        GameData.landmines += _mine_num;
        GameData.handGrenades += _grenade_num;
    }

    public static void GoldGift()
    {
        // Grants and equips the item at index 4 in each equipment list, then adds 300000 money and
        // 10 of each consumable before one save.
        GameData.boughtCarList[4] = true;
        GameData.boughtGunList[4] = true;
        GameData.boughtRocketList[4] = true;
        GameData.currentCarType = 4;
        GameData.currentGunType = 4;
        GameData.currentRocketType = 4;
        GameData.money += 300000;
        AddItems(10, 10, 10);
        GameData.saveAllData();
    }

    public static void CrazyGift()
    {
        GameData.money += 100000;
        AddItems(10, 10, 10);
        GameData.saveAllData();
    }

    public static void UpgradeAllCarMaxLevel()
    {
        // carLevelList returns GameData's own array, so these writes change saved data once
        // saveAllData runs; only the three property columns are set.
        for (int i = 0; i < carLevelList.GetLength(0); i++)
        {
            carLevelList[i, 0] = MAX_LV_ITEM;
            carLevelList[i, 1] = MAX_LV_ITEM;
            carLevelList[i, 2] = MAX_LV_ITEM;
        }
        GameData.saveAllData();
    }

    public static void UpgradeAllWeaponMaxLv()
    {
        UpgradeAllGunMaxLv();
        UpgradeAllRocketMaxLv();
    }

    public static void UpgradeAllRocketMaxAmounts()
    {
        // Changes amounts in PropertyData's rocket table in memory, not the level arrays held by
        // GameData.
        int dim0num = PropertyData.rocketPropertyList.GetLength(0);
        int dim1num = PropertyData.rocketPropertyList.GetLength(1);
        for (int i = 0; i < dim0num; i++)
        {
            for (int j = 0; j < dim1num; j++)
            {
                PropertyData.rocketPropertyList[i, j].amounts = int.MaxValue;
            }
        }
        GameData.saveAllData();
    }

    public static void UpgradeAllGunMaxLv()
    {
        // Writes MAX_LV_ITEM into every cell of GameData's gun level array, whatever its size.
        for (int i = 0; i < gunLevelList.GetLength(0); i++)
        {
            for (int j = 0; j < gunLevelList.GetLength(1); j++)
            {
                gunLevelList[i, j] = MAX_LV_ITEM;
            }
        }
        GameData.saveAllData();
    }

    public static void UpgradeAllRocketMaxLv()
    {
        for (int i = 0; i < rocketLevelList.GetLength(0); i++)
        {
            for (int j = 0; j < rocketLevelList.GetLength(1); j++)
            {
                rocketLevelList[i, j] = MAX_LV_ITEM;
            }
        }
        GameData.saveAllData();
    }

    public static void setCareerLevel(int index)
    {
        // Writes GameData.currentMission directly with no range check.
        missionIndex = index;
    }

    public static void updateEndGameUnlockHint(int currentUnlockMission)
    {
        // Checks run in a fixed priority of gun, then rocket, then car, then chapter end, so only
        // one hint is kept. Example: frontier 20 matches no equipment and 20 % 10 == 0, giving
        // "LEVEL 2 Complete!"; with no match at all, the hint is left as cleared.
        if (isEquipmentUnlocked(GameData.boughtGunList, gunMissionLockList, currentUnlockMission))
        {
            endGameUnlockHint = endGameUnlockHint_Gun;
        }
        else if (isEquipmentUnlocked(GameData.boughtRocketList, rocketMissionLockList, currentUnlockMission))
        {
            endGameUnlockHint = endGameUnlockHint_Rocket;
        }
        else if (isEquipmentUnlocked(GameData.boughtCarList, carMissionLockList, currentUnlockMission))
        {
            endGameUnlockHint = endGameUnlockHint_Car;
        }
        else if ((currentUnlockMission % CHAPTER_MISSION_AMOUNTS) == 0)
        {
            int level = currentUnlockMission / CHAPTER_MISSION_AMOUNTS;
            endGameUnlockHint = "LEVEL " + level + " Complete!";
        }
    }

    public static void useCurrentMissionFreeLottery()
    {
        // Marks the free lottery as used for the mission missionIndex points at now.
        GameData.hasMissionFreeLotteryList[missionIndex] = true;
    }

    public static int[,] carLevelList
    {
        get
        {
            return GameData.carLevelList;
        }
    }

    public static int carType
    {
        get
        {
            return GameData.currentCarType;
        }
        set
        {
            GameData.currentCarType = value;
        }
    }

    public static int[,] gunLevelList
    {
        get
        {
            return GameData.gunLevelList;
        }
    }

    public static int gunType
    {
        get
        {
            return GameData.currentGunType;
        }
        set
        {
            GameData.currentGunType = value;
        }
    }

    /// <summary>
    /// Private alias for GameData.currentMission; completeCurrentMission advances it, and most
    /// lookups in this class index tables by it.
    /// </summary>
    private static int missionIndex
    {
        get
        {
            return GameData.currentMission;
        }
        set
        {
            GameData.currentMission = value;
        }
    }

    public static int[,] rocketLevelList
    {
        get
        {
            return GameData.rocketLevelList;
        }
    }

    public static int rocketType
    {
        get
        {
            return GameData.currentRocketType;
        }
        set
        {
            GameData.currentRocketType = value;
        }
    }

    /// <summary>
    /// Receives the coin count of a successful purchase in place of the default money update and
    /// save.
    /// </summary>
    public delegate void OnBuyMoney(int money);
}
