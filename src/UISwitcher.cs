using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the menu scene and switches its screens, keeping the way back; the Android back key goes
/// back, and from the first screen opens the exit dialog.
/// </summary>
public class UISwitcher : MonoInstance<UISwitcher>
{
    public UIBase firstUI;
    private List<UIBase> history = new List<UIBase>();

    private void Start()
    {
        GameController.init();
        showUI(firstUI);
        if (!Platform.hasShowDailyBonus && Platform.instance.canShowDailyBonus())
        {
            Platform.hasShowDailyBonus = true;
            showUI(UIDailyBonus.instance);
        }
    }

    public void showUI(UIBase ui)
    {
        if (history.Count > 0)
        {
            history[history.Count - 1].hide();
        }
        history.Add(ui);
        ui.show();
    }

    public void backToLastUI()
    {
        if (history.Count < 2)
        {
            showUI(UIExitGameDialog.instance);
            return;
        }
        history[history.Count - 1].hide();
        history.RemoveAt(history.Count - 1);
        history[history.Count - 1].show();
    }

    /// <summary>
    /// The loading scene passes on at once to GameController.nextLevel.
    /// </summary>
    public void loadScene(int sceneIndex)
    {
        Application.LoadLevel(sceneIndex);
        if (sceneIndex == GameController.SCENE_LOADING)
        {
            GameController.loadingSceneToNextScene();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backToLastUI();
        }
    }
}
