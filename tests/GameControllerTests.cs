/*
 * Checks GameController and GameData through their public statics: mission completion with its
 * unlock hints and prompts, equipment values taken from PropertyData by upgrade level, gifts and
 * coin purchases kept across GameData.init, scene choice by game mode, and the split of career
 * missions into gunner and highway levels. Each test begins with GameController.init or with
 * startMenuWithoutBonus from GameTest. Results are read back from GameData, PlayerPrefs or
 * Application.loadedLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameControllerTests : GameTest
{
    [Fact]
    public void CompletingMissionsUnlocksKeepsBestStarsAndArmsHintsOnce()
    {
        GameController.init();
        List<string> hints = new List<string>();
        List<bool> rateDialogs = new List<bool>();
        // Each completion moves the career level on by one, so after 14 completions it stands at
        // 14, and entry i of hints and rateDialogs belongs to mission i.
        for (int i = 0; i < 14; i++)
        {
            GameController.completeCurrentMission(2);
            hints.Add(GameController.endGameUnlockHint);
            rateDialogs.Add(GameController.willAutoShowRateDialog);
        }
        Assert.Equal(14, GameData.unlockedMission);
        Assert.Equal(14, GameController.getCareerLevel());
        // Hints follow the mission just completed: mission 0 gives none, mission 1 the rocket
        // hint, 9 a plain level message, 10 the gun hint and 13 the car hint.
        Assert.Equal(GameController.endGameUnlockHint_Rocket, hints[1]);
        Assert.Equal("LEVEL 1 Complete!", hints[9]);
        Assert.Equal(GameController.endGameUnlockHint_Gun, hints[10]);
        Assert.Equal(GameController.endGameUnlockHint_Car, hints[13]);
        Assert.Equal(string.Empty, hints[0]);
        // The rate dialog must be armed first after mission 2 and last after mission 11; the
        // entries between them may be either.
        Assert.Equal(new[] { 2, 11 }, new[] { rateDialogs.IndexOf(true), rateDialogs.LastIndexOf(true) });
        Assert.True(GameController.willAutoShowLimitedTimeOffer);
        Assert.True(GameData.hasLimitedTimeOfferShowedList[0]);

        // A replay neither unlocks nor lowers the stars, and arms no hint again.
        GameController.setCareerLevel(2);
        GameController.completeCurrentMission(3);
        GameController.setCareerLevel(2);
        GameController.completeCurrentMission(1);
        Assert.Equal(14, GameData.unlockedMission);
        // Of the 3 and 1 stars, the better one is kept.
        Assert.Equal(3, GameController.getMissionStar(2));
        Assert.False(GameController.willAutoShowRateDialog);
        Assert.Equal(string.Empty, GameController.endGameUnlockHint);
        // A replay of mission 2 still moves the career level to 3.
        Assert.Equal(3, GameController.getCareerLevel());
    }

    [Fact]
    public void EquipmentFollowsItsLevelsAndTheUpgradesAreSaved()
    {
        GameController.init();
        GameData.currentGunType = 1;
        GameData.gunLevelList[1, 2] = 3;
        WeaponProperty gun = GameController.getCurrentGunProperty();
        // Gun level column 2 governs damage, the third WeaponProperty field after amounts and
        // fireRate, so damage comes from level 3 while fireRate stays at level 0.
        Assert.Equal(PropertyData.gunPropertyList[1, 3].damage, gun.damage);
        Assert.Equal(PropertyData.gunPropertyList[1, 0].fireRate, gun.fireRate);
        Assert.NotEqual(PropertyData.gunPropertyList[1, 0].damage, gun.damage);
        GameData.carLevelList[2, 1] = 4;
        Assert.Equal(PropertyData.carPropertyList[2, 4].armor, GameController.getCarProperty(2).armor);
        Assert.Equal(PropertyData.carPropertyList[0, 0].armor, GameController.getCurrentCarProperty().armor);
        GameData.rocketLevelList[2, 7] = 2;
        // Rocket level column 7 governs radius, the eighth WeaponProperty field; TESLA_COIL and
        // the plain index 2 must select the same heavy weapon.
        Assert.Equal(PropertyData.rocketPropertyList[2, 2].radius, GameController.getRocketProperty(GreatWeaponType.TESLA_COIL).radius);
        Assert.Equal(PropertyData.rocketPropertyList[2, 2].radius, GameController.getRocketProperty(2).radius);

        GameController.UpgradeAllCarMaxLevel();
        GameController.UpgradeAllWeaponMaxLv();
        GameController.UpgradeAllRocketMaxAmounts();
        // The asserts after GameData.init expect the upgrades to survive that reload: cars, guns
        // and heavy weapons at level 5, and heavy weapon amounts at int.MaxValue.
        GameData.init();
        Assert.Equal(PropertyData.carPropertyList[4, 5].speed, GameController.getCarProperty(4).speed);
        Assert.Equal(PropertyData.gunPropertyList[1, 5].fireRate, GameController.getCurrentGunProperty().fireRate);
        Assert.Equal(PropertyData.rocketPropertyList[3, 5].range, GameController.getRocketProperty(3).range);
        Assert.Equal(int.MaxValue, GameController.getCurrentRocketProperty().amounts);
    }

    [Fact]
    public void GiftsAreSaved()
    {
        GameController.init();
        GameController.GoldGift();
        GameController.CrazyGift();
        GameData.init();
        Assert.True(GameData.boughtCarList[4] && GameData.boughtGunList[4] && GameData.boughtRocketList[4]);
        Assert.Equal(new[] { 4, 4, 4 }, new[] { GameController.carType, GameController.gunType, GameController.rocketType });
        // Together, the two gifts must give 400000 coins, 20 of each consumable and the type-4
        // car, gun and heavy weapon.
        Assert.Equal(300000 + 100000, GameData.money);
        Assert.Equal(new[] { 20, 20, 20 }, new[] { GameData.healthBags, GameData.landmines, GameData.handGrenades });
    }

    [Fact]
    public void BoughtCoinsComeOnlyWithTheStoresAnswer()
    {
        startMenuWithoutBonus();
        // buyMoney(1) only starts the purchase. The coins arrive with onPurcaseSuccess for product
        // coins_2, whose pack is COINS_ADD[1]: product ids count from 1 and the array counts from
        // 0.
        GameController.buyMoney(1);
        Assert.Equal(0, GameData.money);
        Platform.instance.onPurcaseSuccess("coins_2");
        GameData.init();
        Assert.Equal(Platform.COINS_ADD[1], GameData.money);
        // A coins_2 pack leaves isAdFree at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("isAdFree", 0));
    }

    [Fact]
    public void BoughtCoinsGoToTheScreenThatWaitsForThemAndLargePacksRemoveAds()
    {
        startMenuWithoutBonus();
        int handed = 0;
        // While onBuyMoney is set, bought coins go to that delegate and GameData.money stays at 0.
        GameController.onBuyMoney = delegate(int coins) { handed += coins; };
        Platform.instance.onPurcaseSuccess("coins_3");
        Assert.Equal(0, PlayerPrefs.GetInt("isAdFree", 0));
        Platform.instance.onPurcaseSuccess("coins_4");
        Assert.Equal(Platform.COINS_ADD[2] + Platform.COINS_ADD[3], handed);
        Assert.Equal(0, GameData.money);
        // Of these two packs, only coins_4 sets isAdFree to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("isAdFree", 0));
    }

    [Fact]
    public void SavedStateComesBackAfterARestart()
    {
        GameController.init();
        Assert.False(GameData.hasFirstEnterGame);
        GameData.unlockedMission = 23;
        GameData.currentMission = 21;
        GameData.missionStarList[20] = 3;
        GameData.hasMissionFreeLotteryList[5] = true;
        GameData.boughtRocketList[2] = true;
        GameData.currentRocketType = 2;
        GameData.gunLevelList[3, 6] = 4;
        GameData.remainRotateTableCount = 7;
        GameData.saveAllData();
        // GameData's statics are reset so that the values asserted after init can only come from
        // what saveAllData stored.
        resetStatics(typeof(GameData));
        GameData.init();
        // hasFirstEnterGame is false on a fresh start and true after the reload.
        Assert.True(GameData.hasFirstEnterGame);
        Assert.Equal(new[] { 23, 21, 3, 2, 4, 7 }, new[] { GameData.unlockedMission, GameData.currentMission,
            GameData.missionStarList[20], GameData.currentRocketType, GameData.gunLevelList[3, 6], GameData.remainRotateTableCount });
        // boughtGunList[0] is true without being set, while entries that were never set stay
        // false.
        Assert.True(GameData.hasMissionFreeLotteryList[5] && GameData.boughtRocketList[2] && GameData.boughtGunList[0]);
        Assert.False(GameData.boughtRocketList[1] || GameData.hasMissionFreeLotteryList[4]);
    }

    [Fact]
    public void MissionsLoadTheirOwnSceneOrFirstTheCarport()
    {
        startMenuWithoutBonus();
        GameController.gameMode = GameMode.CAREER;
        GameController.setCareerLevel(2);
        GameController.loadNextScene();
        // Mission 2 is gunner index 1, so it loads the scene after SCENE_GUNNER_START; mission 3
        // then goes to SCENE_HIGH_WAY with H_SceneIndex 2.
        Assert.Equal(GameController.SCENE_GUNNER_START + 1, Application.loadedLevel);
        Assert.Equal(1, GameController.G_SceneIndex);
        GameController.setCareerLevel(3);
        GameController.loadNextScene();
        Assert.Equal(GameController.SCENE_HIGH_WAY, Application.loadedLevel);
        Assert.Equal(2, GameController.H_SceneIndex);

        GameController.loadMenuScene();
        Assert.Equal(GameController.SCENE_MENU, Application.loadedLevel);
        GameData.unlockedMission = 2;
        GameController.loadNextScene();
        // With only mission 2 unlocked, loadNextScene goes to the carport first.
        Assert.Equal(GameController.SCENE_CARPORT, Application.loadedLevel);
    }

    [Fact]
    public void EndlessModesPickAmongTheirScenesAndTheCarportWaitsForItsMission()
    {
        startMenuWithoutBonus();
        GameController.loadCarportScene();
        // loadCarportScene falls back to the menu until unlockedMission reaches 2.
        Assert.Equal(GameController.SCENE_MENU, Application.loadedLevel);
        GameData.unlockedMission = 2;
        GameController.loadCarportScene();
        Assert.Equal(GameController.SCENE_CARPORT, Application.loadedLevel);
        // The loop repeats 20 times because endless scenes are picked from a range: gunner levels
        // 4 to 7, highway index 0 to 3. ENDLESS_G_H goes to the highway first, then to a gunner
        // level.
        for (int i = 0; i < 20; i++)
        {
            GameController.gameMode = GameMode.ENDLESS_G;
            GameController.loadNextScene();
            Assert.InRange(Application.loadedLevel, 4, 7);
            GameController.gameMode = GameMode.ENDLESS_G_H;
            GameController.loadNextScene();
            Assert.Equal(GameController.SCENE_HIGH_WAY, Application.loadedLevel);
            GameController.loadNextScene();
            Assert.InRange(Application.loadedLevel, 4, 7);
            GameController.gameMode = GameMode.ENDLESS_H;
            GameController.loadNextScene();
            Assert.Equal(GameController.SCENE_HIGH_WAY, Application.loadedLevel);
            Assert.InRange(GameController.H_SceneIndex, 0, 3);
        }
    }

    [Fact]
    public void GunnerAndHighwayMissionsCountTheirOwnLevelsAndEndlessOpensAtMissionTen()
    {
        GameController.init();
        int[] gunner = { 0, 0, 1, 1, 2 };
        int[] highway = { -1, 0, 0, 1, 1 };
        for (int mission = 0; mission < gunner.Length; mission++)
        {
            GameController.setCareerLevel(mission);
            Assert.Equal(gunner[mission], GameController.getGunnerLevelIndex());
            Assert.Equal(highway[mission], GameController.getHighwayLevelIndex());
            Assert.Equal(mission % 2 == 0, GameController.isMissionGunner(mission));
        }
        GameData.unlockedMission = 9;
        // Endless mode opens at unlockedMission 10, not at 9.
        Assert.False(GameController.isEndlessModeUnlocked());
        GameData.unlockedMission = 10;
        Assert.True(GameController.isEndlessModeUnlocked());
    }
}
