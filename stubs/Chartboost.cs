// Stand-in for the Chartboost SDK (ChartboostSDK), an ad service that can't be reached here: an
// interstitial is there only once cached at its location, and showing it prints it and uses it up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = locationFromName("Default");
        internal string name;

        public static CBLocation locationFromName(string name)
        {
            return new CBLocation { name = name };
        }
    }

    public static class Chartboost
    {
        static readonly HashSet<string> cached = new HashSet<string>();

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location.name);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location.name);
            Console.WriteLine("Chartboost caches an interstitial at " + location.name);
        }

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine(cached.Remove(location.name)
                ? "Chartboost interstitial shows at " + location.name
                : "Chartboost has no interstitial at " + location.name);
        }
    }
}
