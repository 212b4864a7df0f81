/*
 * Scrolls the chapter pages horizontally, with page n at x = −n × 1280. move2last and move2next
 * only record start and end positions and set isMoving. They return false while a slide is running
 * or when the list is at an edge. Update then eases the root along the curve over moveTime
 * seconds.
 */
using UnityEngine;

public class UIChapterList : MonoInstance<UIChapterList>
{
    private const int SPACE = 1280;
    public int chapterCount = 4;
    public UnityEngine.AnimationCurve curve;
    private float endPos;
    private bool isMoving;
    private float startPos;
    private float timeFlag;
    public float moveTime = 1f;
    public Transform transformRoot;

    public bool move2last()
    {
        if (this.isMoving)
        {
            return false;
        }
        // Page 0 sits at x = 0, so going back is refused; the 0.001 margin absorbs float error.
        if (this.transformRoot.localPosition.x > -0.001f)
        {
            return false;
        }
        this.startPos = this.transformRoot.localPosition.x;
        this.endPos = this.startPos + SPACE;
        this.isMoving = true;
        this.timeFlag = 0f;
        return true;
    }

    public bool move2next()
    {
        if (this.isMoving)
        {
            return false;
        }
        // The last page sits at −(chapterCount−1)×1280; with 9 chapters that is −10240, where next
        // is refused.
        if (this.transformRoot.localPosition.x < -(this.chapterCount - 1) * SPACE + 0.001f)
        {
            return false;
        }
        this.startPos = this.transformRoot.localPosition.x;
        this.endPos = this.startPos - SPACE;
        this.isMoving = true;
        this.timeFlag = 0f;
        return true;
    }

    public void showChapter(int index)
    {
        this.transformRoot.localPosition = new Vector3(-(index * SPACE), 0f, 0f);
    }

    private void Start()
    {
        this.transformRoot = base.transform;
    }

    private void Update()
    {
        if (this.isMoving)
        {
            this.timeFlag += Time.deltaTime;
            if (this.timeFlag > this.moveTime)
            {
                // Clamping makes the final frame evaluate the curve at exactly 1, landing on
                // endPos.
                this.timeFlag = this.moveTime;
                this.isMoving = false;
            }
            this.transformRoot.localPosition = new Vector3(Mathf.Lerp(this.startPos, this.endPos, this.curve.Evaluate(this.timeFlag / this.moveTime)), 0f, 0f);
        }
    }

   
}
