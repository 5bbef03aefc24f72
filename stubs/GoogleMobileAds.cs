// Stand-in for the AdMob plug-in (GoogleMobileAds.Api), an ad service that can't be reached here:
// every request fills at once, showing an ad prints it, and the banner keeps whether it shows.
using System;

// The events that AdMob raises only on a user's tap are declared and never raised here.
#pragma warning disable 67

namespace GoogleMobileAds.Api
{
    public enum Gender { Male }

    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class RewardBasedVideoAd
    {
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// These setters ignore their arguments, and Build returns an empty request. The AdMob
            /// plug-in records them in the request it builds.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public bool showing;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Size and position are ignored here, unlike the plug-in, which places the banner with
        /// them.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            showing = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            showing = true;
            Console.WriteLine("AdMob banner " + adUnitId + " shows");
        }

        public void Hide()
        {
            showing = false;
            Console.WriteLine("AdMob banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            loaded = false;
        }

        public void Show()
        {
            Console.WriteLine("AdMob interstitial " + adUnitId + " shows");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
    }
}
