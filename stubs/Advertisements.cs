// Stand-in of the Unity Ads service, which is not rebuilt here: the test-mode ad plays to its end
// (Finished) unless a caller sets the next result first.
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
        public static ShowResult? nextResult;
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = nextResult ?? ShowResult.Finished;
            nextResult = null;
            options.resultCallback(result);
        }
    }
}
