// Stand-in for Unity Ads (UnityEngine.Advertisements, 2.x/3.x): always supported, ready once initialized; a video ends as soon as it is shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static bool isShowing
        {
            get { return false; }
        }

        internal static void ResetStandIn()
        {
            isInitialized = false;
        }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show()
        {
        }
    }
}
