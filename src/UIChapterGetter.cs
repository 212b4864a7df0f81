/*
 * Holds the chapter screen's scene references. Its init builds all chapter pages by cloning the
 * first page once per extra chapter, spacing the copies 1280 units apart, the same step
 * UIChapterList scrolls by. It then flattens every page's mission items into one missionItems
 * array that UIChapter indexes by global mission number.
 */
using System;
using UnityEngine;

public class UIChapterGetter : MonoBehaviour
{
    public GameObject btBack;
    public GameObject btLastChapter;
    public GameObject btNextChapter;
    public UILabel txtChapter;
    public UIChapterItemsHolder chapterOne;
    public UIChapterItemsHolder[] holders;
    public UIChapterMissionItem[] missionItems;
    public UIChapterList chapterList;
    public UILabel txtStarCount;
    public Animation animHintCollectStar;
    public UILabel txtHintCollectStar;
    public UISprite imgHintCollectStar;
    public Transform commingSoon;

	public GameObject bkbutton;
	public GameObject tip;

    public GameObject btnFreeCash;
    public UILabel label_tips;
    public UILabel label_time;
	public void init()
	{
        holders = new UIChapterItemsHolder[GameController.CHAPTER_AMOUNTS];
        holders[0] = chapterOne;
        for (int i = 1; i < holders.Length; i++)
        {
            GameObject oj = UnityEngine.Object.Instantiate(chapterOne.gameObject) as GameObject;
            // Copies get a one-based suffix; after the loop the original gets suffix 1.
            oj.name = chapterOne.name + (i + 1);
            oj.transform.parent = chapterOne.transform.parent;
            oj.transform.localScale = Vector3.one;
            oj.transform.localPosition = new Vector3(i * 1280, 0, 0);
            holders[i] = oj.GetComponent<UIChapterItemsHolder>();
        }
        chapterOne.name = chapterOne.name + 1;
        
        // The coming-soon page sits one step past the last chapter.
        commingSoon.localPosition = new Vector3 ( holders.Length * 1280,0,0);
        missionItems = new UIChapterMissionItem[holders.Length * holders[0].items.Length];
        for (int j = 0; j < holders.Length; j++)
        {
            for (int o = 0; o < holders[j].items.Length; o++)
            {
                // Global index is page times items per page plus item: with 12 items per page,
                // page 2 item 3 lands at 27. The array size uses page 0's count, which every clone
                // shares.
                missionItems[j * holders[j].items.Length + o] = holders[j].items[o];
            }
            
        }

	}


	}




public class UIChapterItemsHolder : MonoBehaviour
{
    public UIChapterMissionItem[] items;
}
