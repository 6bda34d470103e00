// Stand-in of the Unity Ads service, which is not rebuilt here: the test-mode ad plays to its end
// (Finished) unless a caller sets the next result first, and a caller may take a placement out.
using System;
using System.Collections.Generic;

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
        // The placements whose ads load on Initialize; "video" is the default one.
        public static List<string> placements = new List<string> { "video", "rewardedVideo" };

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized && placements.Contains(placementId);

        public static void Show(string placementId, ShowOptions options)
        {
            var result = nextResult ?? ShowResult.Finished;
            nextResult = null;
            options.resultCallback(result);
        }
    }
}
