// Stand-in for the Unity Ads service (namespace UnityEngine.Advertisements). No ad network is here:
// an ad is ready and shown to the end, unless a test sets another answer.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        internal static bool ready = true;
        internal static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions) {
            Debug.Log("ad " + placementId + ": " + result);
            showOptions.resultCallback?.Invoke(result);
        }
    }
}
