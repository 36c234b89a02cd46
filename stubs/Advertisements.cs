// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network is reachable here, so no ad is ever ready and
// a rewarded ad ends Failed, as the real service answers offline; only a test's own call may set another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Failed;
        public static bool isInitialized { get; private set; }
        public static bool isSupported => true;
        public static bool testMode => false;

        public static void Initialize(string gameId) => isInitialized = true;
        public static bool IsReady() => false;
        public static void Show(string zone) { }
        public static void Show(string zone, ShowOptions options) => options.resultCallback(result);
    }
}
