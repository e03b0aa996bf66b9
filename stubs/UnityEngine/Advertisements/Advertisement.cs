// Stand-in for the Unity Ads service: an ad is one line on standard output, always watched through.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) { }

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("[an ad plays]");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
