/*
 * Tests the menu scene: chapter map, page switching, mission start, free cash cooldown, daily
 * bonus streak and exit dialog. Each test writes PlayerPrefs before building the menu, since the
 * scene reads them as it starts. startMenuWithoutBonus sets the next bonus date to tomorrow, so
 * the map opens directly instead of the daily bonus.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Finds a mission by its scene path, e.g. "chapter1/mission2".
    /// </summary>
    private static UIButton missionButton(string path)
    {
        return GameObject.Find(path).GetComponent<UIButton>();
    }

    [Fact]
    public void TheStartShowsTheChapterMapThenTheDailyBonusInItsPlace()
    {
        // With empty prefs only the first mission is open, and the daily bonus is shown while the
        // map stays hidden.
        startMenu();
        UIChapterMissionItem[] items = UIChapterList.instance.gameObject.GetComponentsInChildren<UIChapterMissionItem>(true);
        Assert.Equal("icon_map_doing", items[0].btMission.GetComponent<UIButton>().normalSprite);
        Assert.Equal("icon_map_lock", items[1].btMission.GetComponent<UIButton>().normalSprite);
        Assert.False(UIChapter.instance.gameObject.activeSelf);
        Assert.True(UIDailyBonus.instance.uiGetter.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ChapterMapShowsMissionsPagesAndStartsOpenOnes()
    {
        // Ten unlocked missions and stars 3, 0, 1; the star label is their sum, 4.
        PlayerPrefs.SetInt("unlockedMission", 10);
        PlayerPrefs.SetString("missionStarList", "3,0,1");
        startMenuWithoutBonus();
        UIChapterGetter map = UIChapter.instance.uiGetter;
        Assert.Equal("icon_map_doing", missionButton("chapter1/mission1").normalSprite);
        Assert.Equal("icon_map_done", missionButton("chapter1/mission2").normalSprite);
        Assert.Equal("icon_map_done", missionButton("chapter2/mission1").normalSprite);
        Assert.Equal("icon_map_lock", missionButton("chapter2/mission2").normalSprite);
        Assert.True(map.missionItems[0].imgStars[2].enabled);
        Assert.False(map.missionItems[2].imgStars[1].enabled);
        // The current-mission marker is on item 10, matching unlockedMission, and on no earlier
        // item.
        Assert.True(map.missionItems[10].currentmission.enabled);
        Assert.False(map.missionItems[9].currentmission.enabled);
        // Mission labels are one-based, so item 2 reads "Mission 3".
        Assert.Equal(new[] { "LEVEL 1", "4", "Mission 3" }, new[] { map.txtChapter.text, map.txtStarCount.text, map.missionItems[2].txtNum.text });

        // Going back from the first chapter does nothing; one page forward shows chapter 2 with
        // the root at -1280. wait lets the slide finish before checking.
        click("btLastChapter");
        click("btNextChapter");
        wait(1f);
        Assert.Equal("LEVEL 2", map.txtChapter.text);
        Assert.Equal(-1280f, map.chapterList.transformRoot.localPosition.x);
        click("btLastChapter");
        wait(1f);
        click("btLastChapter");
        wait(1f);
        Assert.Equal("LEVEL 1", map.txtChapter.text);
        Assert.Equal(0f, map.chapterList.transformRoot.localPosition.x);
        // Ten forward clicks stop at the last chapter, 9, with the next button disabled.
        for (int i = 0; i < 10; i++)
        {
            click("btNextChapter");
            wait(1f);
        }
        Assert.Equal("LEVEL 9", map.txtChapter.text);
        Assert.False(map.btNextChapter.GetComponent<UIButton>().isEnabled);

        // A mission needing stars shows the hint tip, which bkbutton closes; a locked mission
        // loads nothing; an open one sets the zero-based currentMission 2 and loads the carport
        // scene.
        click("chapter2/mission1");
        Assert.Equal("Collect 10 stars to unlock", map.txtHintCollectStar.text);
        Assert.True(map.tip.activeSelf);
        click("bkbutton");
        Assert.False(map.tip.activeSelf);
        click("chapter2/mission2");
        Assert.Equal(GameController.SCENE_MENU, Application.loadedLevel);
        click("chapter1/mission3");
        Assert.Equal(2, GameData.currentMission);
        Assert.Equal(GameController.SCENE_CARPORT, Application.loadedLevel);
    }

    [Fact]
    public void FreeCashPaysOnceAVideoThenCoolsDown()
    {
        startMenuWithoutBonus();
        UIChapterGetter map = UIChapter.instance.uiGetter;
        // Turning the map off and on must still leave one click handler, or a single click would
        // pay twice.
        UIChapter.instance.gameObject.SetActive(false);
        UIChapter.instance.gameObject.SetActive(true);
        Assert.Single(UIEventListener.Get(map.btnFreeCash).onClick.GetInvocationList());
        // A paid click adds 1000 to money, prefs and the head label, plays get_money, dims the
        // button to 0.3 and starts a 60 s countdown.
        click("btnFreeCash");
        Assert.Equal(1000, GameData.money);
        Assert.Equal(1000, PlayerPrefs.GetInt("money", 0));
        Assert.Equal("1000", UIHead.instance.txtMoney.text);
        Assert.Equal("get_money", AudioController.instance.GetComponent<AudioSource>().clip.name);
        Assert.Equal(0.3f, map.btnFreeCash.GetComponent<UISprite>().alpha);
        Assert.Equal("60", map.label_time.text);
        wait(30f);
        Assert.Equal("30", map.label_time.text);
        // A click during the cooldown pays nothing.
        click("btnFreeCash");
        Assert.Equal(1000, GameData.money);
        // After the full 60 s the label hides, the button is fully opaque and the next click pays
        // again, reaching 2000.
        wait(30f);
        Assert.False(map.label_time.gameObject.activeSelf);
        Assert.Equal(1f, map.btnFreeCash.GetComponent<UISprite>().alpha);
        click("btnFreeCash");
        Assert.Equal(2000, GameData.money);
    }

    [Fact]
    public void DailyBonusPaysTheFirstDayAndGoesBackToTheMap()
    {
        startMenu();
        UIDailyBonusGetter bonus = UIDailyBonus.instance.uiGetter;
        Assert.Equal(new[] { "Day1", "3000", "Day2" }, new[] { bonus.txtCurrentDay.text, bonus.txtCurrentMoneyAdd.text, bonus.txtDaylList[0].text });
        // Claiming day 1 pays 3000, records day 1, sets the next date to tomorrow's midnight and
        // returns to the map.
        click("btClaim");
        Assert.Equal(3000, GameData.money);
        Assert.Equal(3000, PlayerPrefs.GetInt("money", 0));
        Assert.Equal("3000", UIHead.instance.txtMoney.text);
        Assert.Equal(1, Platform.instance.lastClaimedDailyBonusDayNumber);
        Assert.Equal(DateTime.Now.Date.AddDays(1), Platform.instance.nextBonusDate);
        Assert.False(bonus.gameObject.activeInHierarchy);
        Assert.True(UIChapter.instance.uiGetter.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// With day 1 claimed: a date of today continues to Day2 at 6000, yesterday restarts at Day1 at
    /// 3000, and tomorrow shows no bonus.
    /// </summary>
    [Theory]
    [InlineData(0, "Day2", "6000")]
    [InlineData(-1, "Day1", "3000")]
    [InlineData(1, null, null)]
    public void DailyBonusFollowsTheStreak(int nextBonusDay, string day, string money)
    {
        PlayerPrefs.SetInt("lastClaimedDailyBonusDayNumber", 1);
        PlayerPrefs.SetString("nextBonusDate", DateTime.Now.AddDays(nextBonusDay).ToShortDateString());
        startMenu();
        UIDailyBonusGetter bonus = UIDailyBonus.instance.uiGetter;
        // uiGetter is null when no bonus is shown, and then the map is active instead.
        Assert.Equal(day, bonus == null ? null : bonus.txtCurrentDay.text);
        Assert.Equal(money, bonus == null ? null : bonus.txtCurrentMoneyAdd.text);
        Assert.Equal(bonus == null, UIChapter.instance.gameObject.activeSelf);
    }

    [Fact]
    public void ExitDialogOpensFromTheMapAndGoesBackOrQuits()
    {
        startMenuWithoutBonus();
        click("btBack");
        UIExitGameDialogGetter dialog = UIExitGameDialog.instance.uiGetter;
        Assert.True(dialog.gameObject.activeInHierarchy);
        Assert.True(dialog.imgNoAdsFrame.enabled);
        Assert.Equal(dialog.posTitle2, dialog.title.parent);
        Assert.Equal(dialog.posBottom2, dialog.bottom.parent);
        click("btCancel");
        Assert.True(UIChapter.instance.gameObject.activeSelf);
        Assert.False(UIExitGameDialog.instance.gameObject.activeSelf);
        // Escape opens the dialog from the map, closes it on the second press and opens it again
        // on the third.
        press(KeyCode.Escape);
        Assert.True(UIExitGameDialog.instance.uiGetter.gameObject.activeInHierarchy);
        press(KeyCode.Escape);
        Assert.True(UIChapter.instance.gameObject.activeSelf);
        press(KeyCode.Escape);
        // More games does not quit; only OK sets isQuitting.
        click("btMoregames");
        Assert.False(Application.isQuitting);
        click("btOk");
        Assert.True(Application.isQuitting);
    }
}
