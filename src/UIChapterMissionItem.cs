/*
 * Draws one mission button on a chapter page: setStars fills the stars and setStateView swaps the
 * button sprite between locked, in-progress and done looks. UIChapter later reads the button's
 * sprite name to find the current mission, so the sprite names set here feed that check.
 */
using UnityEngine;

public class UIChapterMissionItem : MonoBehaviour
{
    public GameObject btMission;
    /// <summary>
    /// Starts at −1 so the first setStateView call always applies.
    /// </summary>
    private int currentViewState = -1;
    public UISprite[] imgStars;
    public Texture texLocked;
    public Texture texGunner;
    public Texture texHighway;
    public UILabel txtNum;
    public UISprite imgNightMode;
    public UISprite currentmission;
    public GameObject starbk;
    public UISprite[] imgstarsbk;


    public void setStars(int starCount)
    {
        for (int i = 0; i < imgStars.Length; i++)
        {
            // Slots below starCount show a filled star and hide its background, and the rest do
            // the opposite; imgstarsbk needs at least as many entries as imgStars.
            if (i < starCount)
            {
                imgStars[i].enabled = true;
                imgstarsbk[i].enabled = false; 
            }
            else
            {
                imgStars[i].enabled = false;
                imgstarsbk[i].enabled = true; 
            }
        }
    }

    public void setStateView(int state, bool isNightMode)
    {
        // A repeated state returns early and touches nothing, including the night-mode icon.
        if (this.currentViewState != state)
        {
            this.currentViewState = state;
            if (state == 0)
            {
                // Locked look: lock sprite at 36×42, with the star background, stars and mission
                // number hidden.
                this.btMission.GetComponent<UIButton>().normalSprite ="icon_map_lock";
                this.btMission.transform.GetComponent<UISprite>().SetDimensions(36,42);
                this.starbk.SetActive(false);
                 for (int i = 0; i < this.imgStars.Length; i++)
                {
                     this.imgStars[i].enabled = false;
                }
                this.txtNum.enabled = false;
            }
            else if (state == 1)
            {
                
                this.btMission.GetComponent<UIButton>().normalSprite = "icon_map_doing";
                this.starbk.SetActive(true);
                this.txtNum.enabled = true;
            }
            else
            {
                // Any state other than 0 and 1 gets the done sprite.
                this.btMission.GetComponent<UIButton>().normalSprite = "icon_map_done";
                this.starbk.SetActive(true);
                this.txtNum.enabled = true;
            }
            if (state == 0)
            {
                this.imgNightMode.enabled = false;
            }
            else
            {
                this.imgNightMode.enabled = isNightMode;
            }
        }
    }
}
