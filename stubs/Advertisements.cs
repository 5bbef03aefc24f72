// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be reached here: a
// video is ready unless a test turns it off, and showing it prints it and reports it watched to its end.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready = true;

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show()
        {
            Console.WriteLine("Unity Ads video shows");
        }

        public static void Show(ShowOptions options)
        {
            Show();
            options.resultCallback(ShowResult.Finished);
        }
    }

    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
