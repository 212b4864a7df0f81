/*
 * Registers three screen prefabs and two audio clips, then builds the scene's objects under an
 * inactive "loading" object and sets their fields. The prefab builders nest objects with obj,
 * label, sprite and button, and store each child in a field of the screen's getter component. Each
 * screen's prefabName, set by screen<T>, is "UI/" plus its name, the same key the prefab was
 * registered under. All resources are registered before the scene's objects are moved out from
 * under the holder and can wake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the menu scene's objects as the editor would load them, and registers in Resources the
/// screens' prefabs (just the objects that their getters reference) and blank placeholder audio
/// clips. Prefabs are built under an inactive holder, so that only their copies wake.
/// </summary>
public static class MenuScene
{
    public static void build()
    {
        // The holder stays inactive and is kept, so no object built under it ever wakes.
        GameObject assets = new GameObject("assets");
        assets.SetActive(false);
        // Keys match what screen<T> sets as prefabName, for example "UI/UIChapter".
        Host.AddResource("UI/UIChapter", chapterPrefab(assets.transform));
        Host.AddResource("UI/UIDailyBonus", dailyBonusPrefab(assets.transform));
        Host.AddResource("UI/UIExitGameDialog", exitDialogPrefab(assets.transform));
        // Only get_money is kept, for AudioController.clips; click is just registered.
        AudioClip getMoney = clip("Audio/get_money");
        clip("Audio/click");

        // The scene's objects wake together once all their fields are set, as on a scene load.
        GameObject loading = new GameObject("loading");
        // Components added under this inactive object don't wake while their fields are still
        // being set.
        loading.SetActive(false);
        // Collects each top-level scene object; obj adds to it only when given a list.
        List<GameObject> roots = new List<GameObject>();
        Platform platform = obj("Platform", loading.transform, roots).AddComponent<Platform>();
        platform.goods_product_id = new string[] { "coins_1", "coins_2", "coins_3", "coins_4", "coins_5", "coins_6" };
        UIHead head = obj("UIHead", loading.transform, roots).AddComponent<UIHead>();
        head.txtMoney = label("txtMoney", head.transform);
        GameObject audio = obj("AudioController", loading.transform, roots);
        audio.AddComponent<AudioSource>();
        // clips is indexed by AudioType, so getMoney at index 0 serves GET_MONEY.
        audio.AddComponent<AudioController>().clips = new AudioClip[] { getMoney };
        PreLoadAudio preLoadAudio = obj("PreLoadAudio", loading.transform, roots).AddComponent<PreLoadAudio>();
        preLoadAudio.audioNames = new string[] { "Audio/get_money", "Audio/click", "Audio/bgm_menu" };
        UIChapter chapter = screen<UIChapter>("UIChapter", loading.transform, roots);
        // The chapter screen stays inactive after it is unparented, so it doesn't wake until
        // something activates it, such as UIBase.showImp.
        chapter.gameObject.SetActive(false);
        screen<UIDailyBonus>("UIDailyBonus", loading.transform, roots);
        screen<UIExitGameDialog>("UIExitGameDialog", loading.transform, roots);
        obj("UISwitcher", loading.transform, roots).AddComponent<UISwitcher>().firstUI = chapter;
        foreach (GameObject root in roots)
        {
            // Taking each root out from under the inactive holder lets its components wake;
            // children move with their root.
            root.transform.parent = null;
        }
        // Every root has been moved out, so only the empty holder is destroyed.
        Object.Destroy(loading);
    }

    /// <summary>
    /// Builds the chapter screen's object tree and stores each part in a field of UIChapterGetter.
    /// </summary>
    private static GameObject chapterPrefab(Transform assets)
    {
        UIChapterGetter g = obj("UIChapter", assets, null).AddComponent<UIChapterGetter>();
        Transform root = g.transform;
        g.btBack = button("btBack", root);
        g.btLastChapter = button("btLastChapter", root);
        g.btNextChapter = button("btNextChapter", root);
        g.txtChapter = label("txtChapter", root);
        g.txtStarCount = label("txtStarCount", root);
        g.chapterList = obj("pages", root, null).AddComponent<UIChapterList>();
        // The list scrolls its own transform; the curve rises linearly from 0 to 1.
        g.chapterList.transformRoot = g.chapterList.transform;
        g.chapterList.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        g.chapterOne = obj("chapter", g.chapterList.transform, null).AddComponent<UIChapterItemsHolder>();
        // Builds one chapter page with GameController.CHAPTER_MISSION_AMOUNTS mission buttons.
        g.chapterOne.items = new UIChapterMissionItem[GameController.CHAPTER_MISSION_AMOUNTS];
        for (int i = 0; i < g.chapterOne.items.Length; i++)
        {
            g.chapterOne.items[i] = missionItem("mission" + (i + 1), g.chapterOne.transform, i);
        }
        g.commingSoon = label("commingSoon", g.chapterList.transform).transform;
        g.tip = obj("tip", root, null);
        g.animHintCollectStar = g.tip.AddComponent<Animation>();
        g.bkbutton = button("bkbutton", g.tip.transform);
        g.txtHintCollectStar = label("txtHintCollectStar", g.tip.transform);
        g.imgHintCollectStar = sprite("imgHintCollectStar", g.tip.transform);
        g.btnFreeCash = button("btnFreeCash", root);
        g.label_tips = label("label_tips", g.btnFreeCash.transform);
        g.label_time = label("label_time", g.btnFreeCash.transform);
        return g.gameObject;
    }

    private static UIChapterMissionItem missionItem(string name, Transform page, int index)
    {
        GameObject bt = button(name, page);
        // Buttons sit 120 apart from x -540: index 0 is at -540 and index 3 at -180.
        bt.transform.localPosition = new Vector3(-540 + index * 120, 0f, 0f);
        UIChapterMissionItem item = bt.AddComponent<UIChapterMissionItem>();
        item.btMission = bt;
        item.starbk = obj("starbk", bt.transform, null);
        item.imgStars = new UISprite[3];
        item.imgstarsbk = new UISprite[3];
        // Each star has its own background sprite under starbk, three of each.
        for (int i = 0; i < 3; i++)
        {
            item.imgStars[i] = sprite("star" + (i + 1), bt.transform);
            item.imgstarsbk[i] = sprite("starbk" + (i + 1), item.starbk.transform);
        }
        item.imgNightMode = sprite("night", bt.transform);
        item.currentmission = sprite("currentmission", bt.transform);
        item.txtNum = label("txtNum", bt.transform);
        return item;
    }

    private static GameObject dailyBonusPrefab(Transform assets)
    {
        UIDailyBonusGetter g = obj("UIDailyBonus", assets, null).AddComponent<UIDailyBonusGetter>();
        Transform root = g.transform;
        g.btClaim = button("btClaim", root);
        // Five positions at x -400, -200, 0, 200 and 400, from i = 0 to 4.
        g.posList = new Transform[5];
        for (int i = 0; i < g.posList.Length; i++)
        {
            g.posList[i] = obj("pos" + (i + 1), root, null).transform;
            g.posList[i].localPosition = new Vector3(-400 + i * 200, 0f, 0f);
        }
        // Four day containers, each with a txtDay label and a claim sprite; today has its own
        // container.
        g.bonusContainerList = new GameObject[4];
        g.txtDaylList = new UILabel[4];
        g.Claimsprite = new GameObject[4];
        for (int i = 0; i < g.bonusContainerList.Length; i++)
        {
            g.bonusContainerList[i] = obj("day" + (i + 1), root, null);
            g.txtDaylList[i] = label("txtDay", g.bonusContainerList[i].transform);
            g.Claimsprite[i] = sprite("claim", g.bonusContainerList[i].transform).gameObject;
        }
        g.currentBonusContainer = obj("today", root, null);
        g.txtCurrentDay = label("txtCurrentDay", g.currentBonusContainer.transform);
        g.txtCurrentMoneyAdd = label("txtCurrentMoneyAdd", g.currentBonusContainer.transform);
        return g.gameObject;
    }

    private static GameObject exitDialogPrefab(Transform assets)
    {
        UIExitGameDialogGetter g = obj("UIExitGameDialog", assets, null).AddComponent<UIExitGameDialogGetter>();
        Transform root = g.transform;
        g.imgNoAdsFrame = obj("imgNoAdsFrame", root, null).AddComponent<GUITexture>();
        g.posTitle1 = obj("posTitle1", root, null).transform;
        g.posTitle2 = obj("posTitle2", root, null).transform;
        g.posBottom1 = obj("posBottom1", root, null).transform;
        g.posBottom2 = obj("posBottom2", root, null).transform;
        g.title = label("title", g.posTitle2).transform;
        // The dialog's title text is set here, not by the screen's scripts.
        g.title.GetComponent<UILabel>().text = "Exit the game?";
        g.bottom = obj("bottom", g.posBottom2, null).transform;
        // MyButton is what UIBase.onInternalUIInit looks for when it registers button events.
        g.btOk = button("btOk", g.bottom).AddComponent<MyButton>();
        g.btCancel = button("btCancel", g.bottom).AddComponent<MyButton>();
        g.btMoregames = button("btMoregames", g.bottom).AddComponent<MyButton>();
        return g.gameObject;
    }

    /// <summary>
    /// Makes a scene root with screen component T whose prefabName points at the registered prefab.
    /// </summary>
    private static T screen<T>(string name, Transform parent, List<GameObject> roots) where T : UIBase
    {
        T ui = obj(name, parent, roots).AddComponent<T>();
        ui.prefabName = "UI/" + name;
        return ui;
    }

    /// <summary>
    /// Nested objects pass null for roots, so only the scene's top objects are collected.
    /// </summary>
    private static GameObject obj(string name, Transform parent, List<GameObject> roots)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (roots != null)
        {
            roots.Add(go);
        }
        return go;
    }

    private static UILabel label(string name, Transform parent)
    {
        return obj(name, parent, null).AddComponent<UILabel>();
    }

    private static UISprite sprite(string name, Transform parent)
    {
        return obj(name, parent, null).AddComponent<UISprite>();
    }

    /// <summary>A button's sprite is named after it until the scripts set another.</summary>
    private static GameObject button(string name, Transform parent)
    {
        // A button is a sprite object with a UIButton on the same object.
        GameObject bt = sprite(name, parent).gameObject;
        bt.AddComponent<UIButton>().normalSprite = name;
        return bt;
    }

    private static AudioClip clip(string path)
    {
        // Names the clip after the last path segment: "Audio/get_money" gives "get_money"; a path
        // without '/' keeps its whole text, since LastIndexOf returns -1.
        AudioClip audioClip = new AudioClip();
        audioClip.name = path.Substring(path.LastIndexOf('/') + 1);
        Host.AddResource(path, audioClip);
        return audioClip;
    }
}
