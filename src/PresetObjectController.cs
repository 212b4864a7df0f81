/*
 * Spawns the preset objects of each type for a level and tells TaskSystem how many types must be
 * cleared. createPresets asks each PresetObjects group to fill up to its count, counts the groups
 * that placed at least one object and hands that number to TaskSystem. onDestroyPreset then
 * decrements the matching group and notifies TaskSystem once the group reaches zero.
 */
using UnityEngine;

public class PresetObjectController : MonoInstance<PresetObjectController> {

    public PresetObjects[] presetList;

    public int[] countList;

    /// <summary>
    /// Index i matches presetList[i]. Entries 0 and 2 are rerolled whenever the defaults are used;
    /// entry 1 stays 1.
    /// </summary>
    private int[] defaultCountList = new int[] { 15 ,1, 4};

    public void clearAll()
    {
        for (int i = 0; i < presetList.Length; i++)
        {
            presetList[i].clear();
        }
    }

    public void createPresets(int[] _countList)
    {
        countList = _countList;
        if(countList == null)
        {
            countList = getDefaultCreateCountList();
        }
        int typeCount = 0;//have element count
        for (int i = 0; i < countList.Length; i++)
        {
            if (countList[i] > 0)
            {
                presetList[i].createPresets(countList[i]);
                typeCount += presetList[i].currentRemainCount > 0 ? 1 : 0;
            }
        }

        TaskSystem.instance.setAllClearTypeAmounts(typeCount);
    }

    private int[] getDefaultCreateCountList()
    {
        // Integer Random.Range excludes its maximum, so these give 12 to 17 and 3 to 5.
        defaultCountList[0] = Random.Range(12, 18);
        defaultCountList[2] = Random.Range(3, 6);
        return defaultCountList;
    }

    public void onDestroyPreset(ObjectType type)
    {
        if (GameController.isLog)
        {
            Debug.Log(type + " preset destroy");
        }
        for (int i = 0; i < presetList.Length; i++)
        {
            if (type == presetList[i].type)
            {
                presetList[i].currentRemainCount--;
                if (presetList[i].currentRemainCount <= 0)
                {
                    TaskSystem.instance.onClearOneType();
                }
            }
        }
    }

    public void reset()
    {
        foreach (PresetObjects presetObjects in presetList)
        {
            presetObjects.reset();
        }
        // Reuses the last counts, so a default list is not rerolled on reset.
        createPresets(countList);
    }

}
