/*
 * Runs the daily bonus screen. show asks Platform for the current bonus day and caps its index at
 * 4. It lays out the day slots so claimed days read Received and the current day uses its own
 * container, then shows that day's reward from dailyBonusMoneyList. BonusClick, wired up by
 * UIDailyBonusGetter, records the claim and the next bonus time, returns to the previous screen,
 * then credits and saves the money.
 */
using System;

using UnityEngine;


public class UIDailyBonus : UIBase
{
    public UIDailyBonusGetter uiGetter;
    /// <summary>
    /// Set by Awake; UIDailyBonusGetter reads it to hook the claim button.
    /// </summary>
    public static UIDailyBonus instance;

    private int dailyBonusDay;
    private int dailyBonusIndex;
    private int[] bonusDailyAddList = new int[] { 100, 200, 300, 400, 1000 };
    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    protected override void internalCreateUI()
    {
        base.internalCreateUI();
        GameObject oj = creator.createUI(this.transform, prefabName);
        if (oj != null)
        {
            uiGetter = oj.GetComponent<UIDailyBonusGetter>();
        }
        oj.transform.localPosition = Vector3.zero;
        oj.transform.localScale = Vector3.one;
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    public void BonusClick(GameObject bt)
    {
        // Marks the current bonus day as claimed and sets the next one to exactly one day from
        // now.
        Platform.instance.lastClaimedDailyBonusDayNumber = Platform.instance.nextBonusDayNumber;
        Platform.instance.nextBonusDate = System.DateTime.Now.AddDays(1);

        UISwitcher.instance.backToLastUI();
        AudioController.instance.play(AudioType.GET_MONEY);
        GameData.money += GameController.dailyBonusMoneyList[this.dailyBonusIndex];
        UIHead.instance.refreshMoney(GameData.money);
        GameData.saveAllData();
        // Disabling the button blocks a second claim from the same screen.
        bt.transform.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
    }

    protected void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void setBonusDayPos(Transform posHolder, GameObject ojDayContainer)
    {
        ojDayContainer.transform.parent = posHolder;
        ojDayContainer.transform.localPosition = Vector3.zero;
    }

    public override void show()
    {
        base.show();

        dailyBonusDay = Platform.getDailyBonusDay();
        Platform.flurryEvent_onDailyBonus(dailyBonusDay);
        
        // The day is one-based; the index caps at 4, so any day past 5 uses the fifth reward.
        dailyBonusIndex = dailyBonusDay - 1;
        if (dailyBonusIndex > 4)
        {
            dailyBonusIndex = 4;
        }
        // Slots before the index use their own containers and read Received. Later slots shift to
        // container i−1, because the current day takes currentBonusContainer. On day 3, slots 0
        // and 1 are Received, slot 2 is current and slot 3 uses container 2, labelled Day4.
        for (int i = 0; i < GameController.DAILY_BONUS_CYCLE; i++)
        {
            if (i < dailyBonusIndex)
            {
                setBonusDayPos(uiGetter.posList[i], uiGetter.bonusContainerList[i]);
                uiGetter.Claimsprite[i].SetActive(false);
                uiGetter.txtDaylList[i].text = "Received";
            }
            else if (i == dailyBonusIndex)
            {
                setBonusDayPos(uiGetter.posList[i], uiGetter.currentBonusContainer);
                uiGetter.txtCurrentDay.text = "Day" + dailyBonusDay;
            }
            else
            {
                setBonusDayPos(uiGetter.posList[i], uiGetter.bonusContainerList[i - 1]);
                uiGetter.Claimsprite[i-1].SetActive(true);
                uiGetter.txtDaylList[i - 1].text = "Day" + (i + 1);
            }
        }
        UIHead.instance.hideImp();
        // Grants a rotate-table spin each time the screen is shown.
        GameData.remainRotateTableCount++;
        uiGetter.txtCurrentMoneyAdd.text = GameController.dailyBonusMoneyList[this.dailyBonusIndex].ToString();
        // The small full-screen ad is shown at most once per run, and only after the first game
        // entry.
        if (!Platform.hasMainMenuShowFullScreen)
        {
            Platform.hasMainMenuShowFullScreen = true;
            if (GameData.hasFirstEnterGame)
            {
                Platform.showFullScreenSmall();
            }
        }
    }
}
