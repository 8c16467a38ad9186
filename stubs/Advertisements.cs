// Stand-in for Unity Ads (UnityEngine.Advertisements), not Unity Ads: every ad is ready, and showing one prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Always true, unlike Unity Ads.
        /// </summary>
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId) => System.Console.WriteLine("ad: " + placementId);
    }
}
