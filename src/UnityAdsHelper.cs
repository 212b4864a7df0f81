using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos through the ad SDK, with a cooldown between two of them.
/// </summary>
public class UnityAdsHelper
{
    private const string PLACEMENT_ID = "rewardedVideo";
    private const float COOLING_DOWN_TIME = 60f;
    private static float lastWatchTime = -COOLING_DOWN_TIME;

    /// <summary>
    /// onFinished is called only when the video was watched to the end.
    /// </summary>
    public static void ShowVideoAd(Action onFinished)
    {
        if (!Advertisement.IsReady(PLACEMENT_ID))
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = delegate(ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                onFinished();
            }
        };
        Advertisement.Show(PLACEMENT_ID, options);
    }

    public static void SetLastWatchTime()
    {
        lastWatchTime = Time.realtimeSinceStartup;
    }

    public static int GetCoolingDownTime()
    {
        float remain = COOLING_DOWN_TIME - (Time.realtimeSinceStartup - lastWatchTime);
        return remain > 0f ? Mathf.CeilToInt(remain) : 0;
    }

    public static bool IsCoolingDownOver()
    {
        return GetCoolingDownTime() == 0;
    }
}
