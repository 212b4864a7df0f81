using UnityEngine;

/// <summary>
/// The gunner level's task: clear every kind of preset object; then the mission is won.
/// </summary>
public class TaskSystem : MonoInstance<TaskSystem>
{
    private int allClearTypeAmounts;
    private int clearedTypeAmounts;

    public void setAllClearTypeAmounts(int amounts)
    {
        allClearTypeAmounts = amounts;
        clearedTypeAmounts = 0;
    }

    public void onClearOneType()
    {
        clearedTypeAmounts++;
        if (clearedTypeAmounts == allClearTypeAmounts)
        {
            GameController.completeCurrentMission(3);
        }
    }
}
