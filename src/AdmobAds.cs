using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobAds : MonoBehaviour {

    public BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    public string androidBanner, iOSBanner, androidInterstitial, iOSInterstitial;


    void Awake(){

        DontDestroyOnLoad (gameObject);

    }

    void Start()
    {
        RequestBanner();
        RequestInterstitial();

    }

    public void RequestBanner()
    {

        #if UNITY_ANDROID
        string adUnitId = androidBanner;
        #elif UNITY_IPHONE
        string adUnitId = iOSBanner;
        #else
        string adUnitId = "unexpected_platform";
        #endif

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Registering for callbacks
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }


    public void RequestInterstitial()
    {
        #if UNITY_ANDROID
        string adUnitId = androidInterstitial;
        #elif UNITY_IPHONE
        string adUnitId = iOSInterstitial;
        #else
        string adUnitId = "unexpected_platform";
        #endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
 
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
 
    }

    /// <summary>
    /// Create And return A AdRequest 
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
        .AddTestDevice(AdRequest.TestDeviceSimulator)
        .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")         
        .AddKeyword("game")
        .SetGender(Gender.Male)
        .SetBirthday(new DateTime(1985, 1, 1))
        .TagForChildDirectedTreatment(false)
        .AddExtra("color_bg", "9B30FF")      
        .Build();
    }

    public bool IsInterstitialAvailable(){
        return interstitial.IsLoaded ();
    }

    /// <summary>
    /// Shows Interstitial if loaded
    /// </summary>
	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
		else {
			interstitial.Destroy();
		}
        RequestInterstitial();
	}	

	public void ShowBanner()
	{
		bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
 

    // {!!!!!!!!!!!!!!!!!BANNER ADS!!!!!!!!!!!!!!!!!!!!!!!!} Called when an ad request has successfully loaded.
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }


    // {!!!!!!!!!!!!!!!!!INTERSTITIAL ADS!!!!!!!!!!!!!!!!!!!!!!!!}
    /// <summary>
    /// Called when an ad request has successfully loaded.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        ((InterstitialAd)sender).Destroy();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
}
