// Stand-in for the Unity Ads service (UnityEngine.Advertisements), not Unity Ads: an ad is always
// ready, the host is told of each one shown, and a rewarded video always plays to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => EngineHost.ReportAd("interstitial");

        public static void Show(string placementId, ShowOptions showOptions)
        {
            EngineHost.ReportAd(placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
