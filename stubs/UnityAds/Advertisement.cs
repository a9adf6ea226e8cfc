// Stands in for Unity Ads (UnityEngine.Advertisements).
// A plain stand-in, not the real SDK: no network, an ad is ready from the frame after Initialize and "plays" as a log line.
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
        static bool ready;

        public static void Initialize(string gameId)
        {
            if (ready) return;
            Debug.Log("Unity Ads: initialised with game id " + gameId);
            EngineHost.Post(() => ready = true);
        }

        public static bool IsReady(string placementId) => ready;

        // The ad is always watched to the end.
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log(ready ? "Unity Ads: showed placement " + placementId : "Unity Ads: placement " + placementId + " is not ready");
            EngineHost.Post(() => options?.resultCallback?.Invoke(result));
        }
    }
}
