// Stand-in for the video-ad SDK (UnityEngine.Advertisements). No ads here: an ad is always ready,
// plays an empty video and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback(ShowResult.Finished);
        }
    }
}
