/*
 * Shows the quit confirmation: OK quits the application, Cancel returns to the previous screen and
 * the third button opens more games. show picks one of two layouts, depending on whether a small
 * full-screen ad will appear. updateView moves the title and bottom blocks under the matching
 * anchor transforms. When the platform reports the ad closed, the dialog switches to the no-ad
 * layout, and hide closes the ad.
 */
using UnityEngine;

public class UIExitGameDialog : UIDialogBase
{
    public UIExitGameDialogGetter uiGetter;
    public static UIExitGameDialog instance;

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
            return;
        }
        instance = this;
    }

    public override void hide()
    {
        base.hide();
        Platform.hideFullScreenSmall();
    }

    protected override void internalCreateUI()
    {
        GameObject oj = creator.createUI(this.transform, prefabName);
        if (oj != null)
        {
            uiGetter = oj.GetComponent<UIExitGameDialogGetter>();
        }
    }

    protected override MonoBehaviour internalGetUIGetter()
    {
        return uiGetter;
    }

    protected override void internalSetUIGetterNull()
    {
        uiGetter = null;
    }

    public override void onButtonClick(MyButton bt)
    {
        if (bt == uiGetter.btOk)
        {
            // Quit does nothing in the editor, so there only the log line shows.
            Application.Quit();
            Debug.Log("unity quit");
        }
        else if (bt == uiGetter.btCancel)
        {
            UISwitcher.instance.backToLastUI();
        }
        else if (bt == uiGetter.btMoregames)
        {
            Platform.showMoreGames();
        }
    }

    protected void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void onPlatformFullScreenSmallClosed()
    {
        Debug.Log("onPlatformFullScreenSmallClosed");
        // Re-lays out only while the dialog's UI exists and is active.
        if (this.uiGetter != null && this.uiGetter.gameObject.active)
        {
            this.updateView(false);
        }
    }

    private void setLocalPosZero(Transform trans)
    {
        // Keeps z so the block's depth is unchanged.
        trans.localPosition = new Vector3(0f, 0f, trans.localPosition.z);
    }

    public override void show()
    {
        base.show();
        // The layout is chosen once when the dialog opens; later changes arrive through
        // onPlatformFullScreenSmallClosed.
        updateView(Platform.willShowFullScreenSmall());
    }

    private void updateView(bool isShowAds)
    {
        // With ads, the no-ads frame is hidden and the first anchors are used; without ads, the
        // frame shows and the second anchors are used.
        if (isShowAds)
        {
            Platform.showFullScreenSmallExit();
            uiGetter.imgNoAdsFrame.enabled = false;
            uiGetter.title.parent = uiGetter.posTitle1;
            this.setLocalPosZero(uiGetter.title);
            uiGetter.bottom.parent = uiGetter.posBottom1;
            this.setLocalPosZero(uiGetter.bottom);
        }
        else
        {
            uiGetter.imgNoAdsFrame.enabled = true;
            uiGetter.title.parent = uiGetter.posTitle2;
            this.setLocalPosZero(uiGetter.title);
            uiGetter.bottom.parent = uiGetter.posBottom2;
            this.setLocalPosZero(uiGetter.bottom);
        }
    }

}
