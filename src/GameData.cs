/*
 * Keeps every saved value in static fields, which init() must fill before anything reads them.
 * Single values use PlayerPrefs ints directly. Arrays go through load, which fills a new array of
 * the right size from comma-joined text, and save, which writes them back in that form. The array
 * sizes come from GameController's counts and from fixed numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved state of the career, the garage and the shop. init() loads it from PlayerPrefs, with
/// the defaults of a new game where nothing was saved; saveAllData() writes all of it.
/// </summary>
public class GameData
{
    public static int money;
    public static int unlockedMission;
    public static int currentMission;
    public static int[] missionStarList;
    public static bool[] hasMissionFreeLotteryList;
    public static bool[] hasMissionRateList;
    public static bool[] hasLimitedTimeOfferShowedList;
    public static bool[] currentLimitedTimeOfferBoughtList;
    public static bool[] boughtCarList;
    public static bool[] boughtGunList;
    public static bool[] boughtRocketList;
    public static int currentCarType;
    public static int currentGunType;
    public static int currentRocketType;
    public static int[,] carLevelList;
    public static int[,] gunLevelList;
    public static int[,] rocketLevelList;
    public static int healthBags;
    public static int landmines;
    public static int handGrenades;
    public static int remainRotateTableCount;
    public static bool hasFirstEnterGame;

    public static void init()
    {
        // Chapters times missions per chapter: one entry per mission in the per-mission lists.
        int missionAmounts = GameController.CHAPTER_AMOUNTS * GameController.CHAPTER_MISSION_AMOUNTS;
        money = PlayerPrefs.GetInt("money", 0);
        unlockedMission = PlayerPrefs.GetInt("unlockedMission", 0);
        currentMission = PlayerPrefs.GetInt("currentMission", 0);
        missionStarList = (int[]) load("missionStarList", new int[missionAmounts]);
        hasMissionFreeLotteryList = (bool[]) load("hasMissionFreeLotteryList", new bool[missionAmounts]);
        hasMissionRateList = (bool[]) load("hasMissionRateList", new bool[GameController.rateHintMissionList.Length]);
        hasLimitedTimeOfferShowedList = (bool[]) load("hasLimitedTimeOfferShowedList", new bool[GameController.LIMITED_TIME_OFFER_AMOUNTS]);
        currentLimitedTimeOfferBoughtList = (bool[]) load("currentLimitedTimeOfferBoughtList", new bool[3]);
        // By default the first car and the first gun are owned; no heavy weapon is.
        boughtCarList = (bool[]) load("boughtCarList", new bool[] { true, false, false, false, false });
        boughtGunList = (bool[]) load("boughtGunList", new bool[] { true, false, false, false, false });
        boughtRocketList = (bool[]) load("boughtRocketList", new bool[5]);
        currentCarType = PlayerPrefs.GetInt("currentCarType", 0);
        currentGunType = PlayerPrefs.GetInt("currentGunType", 0);
        currentRocketType = PlayerPrefs.GetInt("currentRocketType", 0);
        // Rows are the five items; columns are one level per upgradable field, matching
        // PropertyData's three car fields and eight weapon fields.
        carLevelList = (int[,]) load("carLevelList", new int[5, 3]);
        gunLevelList = (int[,]) load("gunLevelList", new int[5, 8]);
        rocketLevelList = (int[,]) load("rocketLevelList", new int[5, 8]);
        healthBags = PlayerPrefs.GetInt("healthBags", 0);
        landmines = PlayerPrefs.GetInt("landmines", 0);
        handGrenades = PlayerPrefs.GetInt("handGrenades", 0);
        remainRotateTableCount = PlayerPrefs.GetInt("remainRotateTableCount", 0);
        // Reads false only on the first run, because the key is set to 1 right after; saveAllData
        // doesn't write it.
        hasFirstEnterGame = PlayerPrefs.GetInt("hasFirstEnterGame", 0) == 1;
        PlayerPrefs.SetInt("hasFirstEnterGame", 1);
    }

    public static void saveAllData()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("unlockedMission", unlockedMission);
        PlayerPrefs.SetInt("currentMission", currentMission);
        save("missionStarList", missionStarList);
        save("hasMissionFreeLotteryList", hasMissionFreeLotteryList);
        save("hasMissionRateList", hasMissionRateList);
        save("hasLimitedTimeOfferShowedList", hasLimitedTimeOfferShowedList);
        save("currentLimitedTimeOfferBoughtList", currentLimitedTimeOfferBoughtList);
        save("boughtCarList", boughtCarList);
        save("boughtGunList", boughtGunList);
        save("boughtRocketList", boughtRocketList);
        PlayerPrefs.SetInt("currentCarType", currentCarType);
        PlayerPrefs.SetInt("currentGunType", currentGunType);
        PlayerPrefs.SetInt("currentRocketType", currentRocketType);
        save("carLevelList", carLevelList);
        save("gunLevelList", gunLevelList);
        save("rocketLevelList", rocketLevelList);
        PlayerPrefs.SetInt("healthBags", healthBags);
        PlayerPrefs.SetInt("landmines", landmines);
        PlayerPrefs.SetInt("handGrenades", handGrenades);
        PlayerPrefs.SetInt("remainRotateTableCount", remainRotateTableCount);
    }

    /// <summary>
    /// A list is saved as its values, row by row, joined by commas; bools as 0 and 1.
    /// </summary>
    private static void save(string key, Array list)
    {
        List<string> values = new List<string>();
        foreach (object value in list)
        {
            // Convert.ToInt32 turns a bool into 0 or 1; foreach walks a 2D array row by row, so
            // {{1,2},{3,4}} is saved as "1,2,3,4".
            values.Add(Convert.ToInt32(value).ToString());
        }
        PlayerPrefs.SetString(key, string.Join(",", values.ToArray()));
    }

    private static Array load(string key, Array list)
    {
        string saved = PlayerPrefs.GetString(key, string.Empty);
        // With nothing saved, the default array comes back unchanged.
        if (saved == string.Empty)
        {
            return list;
        }
        string[] values = saved.Split(',');
        // Length of the last dimension: the row length of a 2D array, the whole length of a 1D
        // one.
        int columns = list.GetLength(list.Rank - 1);
        // Extra saved values are dropped, and missing ones keep the defaults; for a [5,3] table, i
        // = 4 goes to [1,1].
        for (int i = 0; i < values.Length && i < list.Length; i++)
        {
            // Text that isn't an integer makes int.Parse throw, and init stops there.
            object value = int.Parse(values[i]);
            if (list is bool[])
            {
                // Only 1 reads as true; any other number reads as false.
                value = (int) value == 1;
            }
            if (list.Rank == 2)
            {
                list.SetValue(value, i / columns, i % columns);
            }
            else
            {
                list.SetValue(value, i);
            }
        }
        return list;
    }
}
