// Stand-in for the video ad service: no ad network is reachable here and no real ad is shown. Each
// placement is ready once the service is initialised; a shown ad finishes at once, one not ready fails.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;
        private static bool fill = true;

        public static bool isSupported => true;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized && fill;
        }

        /// <summary>
        /// For a test's own call: while false no ad gets ready.
        /// </summary>
        public static void SetReady(bool ready)
        {
            fill = ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady(placementId))
            {
                options.resultCallback(ShowResult.Failed);
                return;
            }

            Console.WriteLine($"ad shown: {(placementId == string.Empty ? "plain" : placementId)}");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
