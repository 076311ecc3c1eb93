/*
 * Plain stand-in of Unity Ads, an ad service that is not rebuilt: ready once initialized; an ad that
 * is shown is printed and reports its result (finished, unless a test says otherwise) to the
 * callback.
 */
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
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static ShowResult result = ShowResult.Finished;

        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady() => isInitialized;
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " shown, " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
