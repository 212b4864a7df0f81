/*
 * Drives the career chapter screen. show sets the chapter list to nine pages, paints each mission
 * button from GameController progress and jumps the scroller to the current chapter. Every button
 * click arrives at OnClick, which does one of three things. It pages chapters through
 * UIChapterList, changing currentChapter only when a slide actually starts. It starts a rewarded
 * video for free cash. Or it loads a mission, after checking the star requirement for a chapter's
 * first mission. Update polls the ad cooldown each frame to dim the cash button and show the
 * remaining time, and hides the star hint on the next tap.
 */
using UnityEngine;

public class UIChapter : UIBase
{
    /// <summary>
    /// Cash granted per watched video; the tips label text is built from it too.
    /// </summary>
    private const int VIDEO_MONEY = 1000;
    public UIChapterGetter uiGetter;

    public int currentChapter;

    /// <summary>
    /// Set by the first Awake; OnDestroy clears it only if it still points at this component.
    /// </summary>
    public static UIChapter instance;

    /// <summary>
    /// Total stars from the missions before the newest unlocked one, set by refreshStarCount and
    /// compared against the requirement when a chapter's first mission is clicked.
    /// </summary>
    private int starCount;
    private UILabel videoLastTime;

    protected void Awake()
    {
        // A second instance only logs a warning and leaves the static pointing at the first, but
        // it still resets its own timer label and tips text below.
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = this;
        }
        uiGetter.label_time.gameObject.SetActive(false);
        uiGetter.label_tips.text = "Watch video for " + VIDEO_MONEY + " cash each time for free!";

    }

   

    private void OnEnable()
    {
        // Every button funnels into OnClick, which tells them apart by reference; each
        // registration here has a matching removal in OnDisable.
        AddBtnDelegateEvent(uiGetter.btLastChapter, OnClick);
        AddBtnDelegateEvent(uiGetter.btnFreeCash, OnClick);
        AddBtnDelegateEvent(uiGetter.btNextChapter, OnClick);
        AddBtnDelegateEvent(uiGetter.bkbutton,OnClick);
        AddBtnDelegateEvent(uiGetter.btBack, OnClick);
        for (int i = 0; i < uiGetter.missionItems.Length; i++)
        {
            AddBtnDelegateEvent(uiGetter.missionItems[i].btMission, OnClick);
        }


        // The countdown stays hidden until Update or FreeCashListener sees an active cooldown.
        uiGetter.label_time.gameObject.SetActive(false);
        uiGetter.label_tips.text = "Watch video for " + VIDEO_MONEY + " cash each time for free!";
    }

    private void OnDisable()
    {
        RemoveBtnDelegateEvent(uiGetter.btLastChapter, OnClick);
        RemoveBtnDelegateEvent(uiGetter.btnFreeCash, OnClick);
        RemoveBtnDelegateEvent(uiGetter.btNextChapter, OnClick);
        RemoveBtnDelegateEvent(uiGetter.bkbutton , OnClick);
        RemoveBtnDelegateEvent(uiGetter.btBack, OnClick);
        for (int i = 0; i < uiGetter.missionItems.Length; i++)
        {
            RemoveBtnDelegateEvent(uiGetter.missionItems[i].btMission, OnClick);
        }
    }

    private void OnDestroy()
    {
        RemoveBtnDelegateEvent(uiGetter.btLastChapter, OnClick);
        RemoveBtnDelegateEvent(uiGetter.btNextChapter, OnClick);
        for (int i = 0; i < uiGetter.missionItems.Length; i++)
        {
            RemoveBtnDelegateEvent(uiGetter.missionItems[i].btMission, OnClick);
        }
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Callback handed to UnityAdsHelper.ShowVideoAd, so it runs after the video. It credits
    /// VIDEO_MONEY and saves, then stamps the watch time. That stamp starts the cooldown, and
    /// SetVideoTime dims the button at once rather than on the next Update.
    /// </summary>
    private void FreeCashListener()
    {
        GameData.money += VIDEO_MONEY;
        GameData.saveAllData();
        // The money header may not exist here, so it is refreshed only when present.
        if ( UIHead.instance != null )
        {
            UIHead.instance.refreshMoney(GameData.money);
        }
        AudioController.instance.play(AudioType.GET_MONEY);
        UnityAdsHelper.SetLastWatchTime();
        SetVideoTime();
        uiGetter.label_time.text = string.Empty + UnityAdsHelper.GetCoolingDownTime();
        Platform.ToastText("Congratulations ,you get " + VIDEO_MONEY+" cash for free !");
    }


    /// <summary>
    /// Dims the cash button to 30% opacity and reveals the countdown label; Update calls it every
    /// frame while the cooldown runs.
    /// </summary>
    private void SetVideoTime()
    {
        uiGetter.btnFreeCash.GetComponent<UISprite>().alpha = 0.3f;
        uiGetter.label_time.gameObject.SetActive(true);
    }
    /// <summary>
    /// Acts only while the countdown is visible, so Update's per-frame call does nothing once the
    /// button is restored.
    /// </summary>
    private void ResetVideoTime()
    {
        if (uiGetter.label_time.gameObject.activeSelf)
        {
            uiGetter.btnFreeCash.GetComponent<UISprite>().alpha = 1f;
            uiGetter.label_time.gameObject.SetActive(false);
        }
    }

    private void OnClick(GameObject bt)
    {
        if (bt == uiGetter.bkbutton)
        {
            uiGetter.tip.SetActive(false);
        }
        else if (bt == uiGetter.btBack)
        {
            UISwitcher.instance.backToLastUI();
        }
        else if (bt == uiGetter.btLastChapter)
        {
            // move2last returns false during a slide or on the first page; the chapter index
            // changes only when it returns true, so it stays matched to the scroll position.
            if (UIChapterList.instance.move2last())
            {
                currentChapter--;
                this.refreshChapterTxt();
                this.refreshLastNextBt();
            }
        }
        else if (bt == uiGetter.btNextChapter)
        {
            if (UIChapterList.instance.move2next())
            {
                currentChapter++;
                this.refreshChapterTxt();
                this.refreshLastNextBt();
            }
        }
        else if ( bt == uiGetter.btnFreeCash )
        {
            if( UnityAdsHelper.IsCoolingDownOver())
            {
                UnityAdsHelper.ShowVideoAd(FreeCashListener);
            }
        }
        else
        {
            // Only missions 0 through the newest unlocked one can match; a click on a locked
            // mission runs through the loop and does nothing.
            for (int i = 0; i <= GameController.getUnlockedMission(); i++)
            {
                GameObject item = uiGetter.missionItems[i].btMission;
                if (bt == item)
                {
                    // Only the newest unlocked mission is star-gated, and only when it is the
                    // first of its chapter. For example, with a chapter size of 10, mission 20 is
                    // checked against chapterUnlockNeedStarCount[2].
                    if (i == GameController.getUnlockedMission() && i % GameController.CHAPTER_MISSION_AMOUNTS == 0)
                    {
                        int chapter = i / GameController.CHAPTER_MISSION_AMOUNTS;
                        if (starCount < GameController.chapterUnlockNeedStarCount[chapter])
                        {
                            showStarHint(GameController.chapterUnlockNeedStarCount[chapter]);
                            break;
                        }
                    }
                    // Hands the chosen mission to GameController and loads the next scene; the
                    // banner is closed on leaving.
                    GameController.mainMenuOutMode = 1;
                    GameController.setCareerLevel(i);
                    GameController.loadNextScene();
                    Platform.instance.CloseBanner();
                    break;
                }
            }
        }
    }

    public override void hide()
    {
        base.hide();
        Platform.hideFeatureView();
        Platform.instance.CloseBanner();
    }

    protected override void internalCreateUI()
    {
        // Builds the prefab under this transform and picks up its getter; the banner is closed and
        // then reopened at the bottom as a smart banner.
        GameObject oj = creator.createUI(this.transform, prefabName);
        if (oj != null)
        {
            uiGetter = oj.GetComponent<UIChapterGetter>();
        }
        Platform.instance.CloseBanner();
        Platform.instance.ShowBanner(Platform.AD_POS_BOTM, Platform.AD_TYPE_SMARTBANNER);
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    /// <summary>
    /// MyButton clicks are not used by this screen; its buttons go through OnClick instead.
    /// </summary>
    public override void onButtonClick(MyButton bt)
    {

    }

    protected override void onInternalUIInit()
    {
        // Runs first so the cloned chapter pages and the flat missionItems array exist before the
        // base initialisation continues.
        uiGetter.init();
        base.onInternalUIInit();
    }

    private void refreshChapterListView()
    {
        // State 0 is locked, 1 an unlocked gunner mission and 2 any other unlocked mission; the
        // night flag comes from missionNightModeList at the same index.
        for (int i = 0; i < uiGetter.missionItems.Length; i++)
        {
            bool isNightMode = GameController.missionNightModeList[i];
            if (i <= GameController.getUnlockedMission())
            {
                uiGetter.missionItems[i].setStars(GameController.getMissionStar(i));
                if (GameController.isMissionGunner(i))
                {
                    uiGetter.missionItems[i].setStateView(1, isNightMode);
                }
                else
                {
                    uiGetter.missionItems[i].setStateView(2, isNightMode);
                }
            }
            else
            {
                uiGetter.missionItems[i].setStateView(0, isNightMode);
            }
        }
        // Marks the current mission: item c gets the marker when its button sprite is not the lock
        // sprite and the next item's is. With missions 0–4 unlocked, item 4 is marked and all
        // others are cleared.
        for (int c = 0; c <  uiGetter.missionItems.Length - 1; c ++)
        {
            if (uiGetter.missionItems[c].btMission
                         .GetComponent<UIButton>()
                         .normalSprite != "icon_map_lock" &&
                    uiGetter.missionItems[c+1].btMission
                        .GetComponent<UIButton>()
                        .normalSprite == "icon_map_lock")
            {

                uiGetter.missionItems[c].currentmission.GetComponent<UISprite>().enabled = true;
                
            }
            else
               
            {
                uiGetter.missionItems[c].currentmission.GetComponent<UISprite>().enabled = false;
            }
        }
            // The last item has no successor to compare with, so its marker is always turned off.
            uiGetter.missionItems[uiGetter.missionItems.Length -1].currentmission.GetComponent<UISprite>().enabled = false;

    }

    private void refreshChapterTxt()
    {
        // The displayed number is one-based: index 2 shows LEVEL 3.
        uiGetter.txtChapter.text = "LEVEL " + (currentChapter + 1);
    }

    private void refreshLastNextBt()
    {
        // Index 8 is the last of the nine pages set in show, so the next button is disabled there
        // and the previous one on page 0.
        if (currentChapter == 0)
        {
            uiGetter.btLastChapter.GetComponent<UIButton>().isEnabled = false;
            uiGetter.btNextChapter.GetComponent<UIButton>().isEnabled = true;
        }
        else if (currentChapter == 8)
        {
            uiGetter.btLastChapter.GetComponent<UIButton>().isEnabled = true;
            uiGetter.btNextChapter.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            uiGetter.btLastChapter.GetComponent<UIButton>().isEnabled = true;
            uiGetter.btNextChapter.GetComponent<UIButton>().isEnabled = true;
        }
    }

    private void refreshMissionTxt()
    {
        for (int i = 0; i < uiGetter.missionItems.Length; i++)
        {
            uiGetter.missionItems[i].txtNum.text = "Mission " + (i + 1);
        }
    }

    private void refreshStarCount()
    {
        int _starCount = 0;
        // Counts stars up to but not including the newest unlocked mission: with mission 3
        // unlocked, missions 0, 1 and 2 are summed.
        for (int i = 0; i < GameController.getUnlockedMission(); i++)
        {
            _starCount += GameData.missionStarList[i];
        }
        starCount = _starCount;
        uiGetter.txtStarCount.text = _starCount.ToString();
    }

    public override void show()
    {
        base.show();

        // Must be set before any move2next call, since it bounds how far the list can scroll.
        uiGetter.chapterList.chapterCount = 9;

        this.refreshChapterListView();
       
        Platform.showFeatureView();

        GameController.gameMode = GameMode.CAREER;
        currentChapter = GameController.getChapterIndex();
        // showChapter places the list directly on this chapter, without the sliding animation.
        uiGetter.chapterList.showChapter(currentChapter);
        this.refreshChapterTxt();
        this.refreshLastNextBt();
        this.refreshMissionTxt();
        this.refreshStarCount();
        uiGetter.tip.SetActive(false);
    }

    public override void showImp()
    {
        base.showImp();
        // Also shows the shared money header.
        UIHead.instance.showImp();
    }

    private void showStarHint(int needCount)
    {
        // Sets the hint text, shows the tip panel and plays the animation's default clip.
        uiGetter.txtHintCollectStar.text = "Collect " + needCount + " stars to unlock";
        uiGetter.tip.SetActive(true);
        uiGetter.animHintCollectStar.Play();
    }

    private void Update()
    {
        if (!UnityAdsHelper.IsCoolingDownOver())
        {
            SetVideoTime();
            uiGetter.label_time.text = string.Empty + UnityAdsHelper.GetCoolingDownTime();
        }
        else
        {
            ResetVideoTime();
        }
        // A tap while the hint label is enabled starts the hide clip; taps during a playing clip
        // are ignored.
        if (Input.GetMouseButtonDown(0))
        {
            if (uiGetter.txtHintCollectStar.enabled && !uiGetter.animHintCollectStar.isPlaying)
            {
                uiGetter.animHintCollectStar.Play("ui_chapter_star_hint_hide");
            }
        }
    }
}
