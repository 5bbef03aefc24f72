// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be reached here: a
// video is ready unless a test turns it off, and showing it prints it.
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
    }
}
