/*
 * Drives the game through the host's typed commands, one test per job, and checks the active
 * scene, the objects the host names after the fields it fills, PlayerPrefs and the printed output.
 * Timing is in game time: "wait S" runs S / 0.02 frames, and each press runs one frame of its own.
 * Each test starts from GameTest's fresh state, so prefs set before WalkTo are in place when later
 * scenes are built. Unity Ads reports every video as finished, and purchases are declined unless a
 * test sets paysForTests.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each of the game's jobs, from the splash to the tutorial hints.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMenuAfterThreeSecondsWithTheAdsKept()
    {
        // 2.9 / 0.02 gives 145 frames; with the frame Start runs, game time reaches 2.92 s, still
        // short of three seconds, and "wait 0.1" adds 5 frames to reach 3.02 s.
        Run("wait 2.9");
        Assert.Equal(0, Scene);
        Run("wait 0.1");
        Assert.Equal(1, Scene);
        // FindGameObjectWithTag searches PlayerLoop.objects, from which Switch removed every
        // object not kept, so finding this object in scene 1 means it was kept through the load.
        AdmobAds ads = GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>();
        Assert.True(ads.IsInterstitialAvailable());
        Assert.True(ads.bannerView.showing);
        // The stub's LoadAd raises OnAdLoaded, and only its interstitial Show raises OnAdOpening,
        // so these two lines show that an ad loaded and that no interstitial was shown.
        Assert.Contains("HandleAdLoaded", Printed);
        Assert.DoesNotContain("HandleAdOpened", Printed);
    }

    [Fact]
    public void PlayShowsTheLoadingBarAndLoadsLevelSelection()
    {
        WalkTo(1);
        Run("MyMainMenu.Play");
        // The Image reference stays readable after the scene switch removes its object from the
        // list, which the check on fillAmount after the wait relies on.
        Image fill = Named("fillImage").GetComponent<Image>();
        Assert.True(Shown("loadingScreenBG"));
        Assert.True(fill.gameObject.activeSelf);
        // -1 is SleepTimeout.NeverSleep.
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.False(GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().bannerView.showing);
        // 50 frames; the stub's LoadSceneAsync needs four of them once activation is allowed:
        // progress goes to 0.3, 0.6 and 0.9, and the scene switches on the next frame.
        Run("wait 1");
        Assert.Equal(2, Scene);
        Assert.Equal(1, fill.fillAmount);
    }

    [Fact]
    public void MoreAndRateUsOpenTheStoreAndExitQuits()
    {
        WalkTo(1);
        Run("MyMainMenu.More", "MyMainMenu.RateUs");
        // Only the prefixes are checked, so any id passes.
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=", Printed);
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=", Printed);
        Assert.False(Application.hasQuit);
        Run("MyMainMenu.Exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void LevelSelectionOpensWithTheSavedProgress()
    {
        // These keys are set after the constructor has started scene 0, but before WalkTo builds
        // level selection.
        PlayerPrefs.SetInt("LockLevels", 2);
        PlayerPrefs.SetInt("StoryLevel", 2);
        PlayerPrefs.SetInt("SelectedCar", 1);
        PlayerPrefs.SetInt("Cash", 7);
        WalkTo(2);
        Assert.True(Interactable(2));
        Assert.False(Interactable(3));
        // The host gives every lock image a sprite named "Lock", so the name "Empty" can only have
        // been set by the game.
        Assert.Equal("Empty", Named("Buttons[2]/Lock").GetComponent<Image>().sprite.name);
        Assert.Equal("Lock", Named("Buttons[3]/Lock").GetComponent<Image>().sprite.name);
        Assert.Equal("Lvl 3", TextOf("playerLvl"));
        // The third argument compares to 5 decimal places.
        Assert.Equal(0.6f, Named("lvlImage").GetComponent<Image>().fillAmount, 5);
        Assert.Equal("0", TextOf("gold"));
        Assert.Equal("7", TextOf("cash"));
        Assert.True(Shown("guns[1]"));
        Assert.False(Shown("guns[0]"));
        Assert.True(Shown("storyLevels[1]"));
        Assert.False(Shown("storyBoard"));
        Assert.False(Shown("cashDialog"));
        Assert.False(Shown("purchasesFailedDia"));
        Assert.False(Shown("selectLevelBtn"));
        Assert.Contains("AdMob interstitial", Printed);
    }

    [Fact]
    public void AStoryOpensItsMissionsAndBackReturnsToTheList()
    {
        WalkTo(2);
        // The integer 1 reaches UpdateStoryBoard through Command's int.Parse. "wait 2" is 100
        // frames, which leaves time for the text to finish typing.
        Run("LevelSelection.UpdateStoryBoard 1", "wait 2");
        Assert.True(Shown("storyLevels[1]"));
        Assert.False(Shown("storyBoard"));
        Assert.Equal("storyImages[1]", Named("storyBoardSprie").GetComponent<Image>().sprite.name);
        Assert.Equal("Select the Mission.", TextOf("whatStoryText"));
        Run("LevelSelection.BackToStorySelection");
        Assert.True(Shown("storyBoard"));
        Assert.False(Shown("storyLevels[1]"));
        Assert.Equal("defaultSprite", Named("storyBoardSprie").GetComponent<Image>().sprite.name);
        Run("LevelSelection.whatStoryShouldActive 3");
        Assert.True(Shown("storyLevels[2]"));
        Assert.Equal(3, Pref("StoryLevel"));
    }

    [Fact]
    public void AMissionTypesItsTextAndLoads()
    {
        WalkTo(2);
        Run("LevelSelection.LevelOfStory 4");
        // StartCoroutine steps the typer at once, so the first letter is there after the press.
        // The next letter is due 0.05 s later, which is past the single frame that Press runs.
        Assert.Equal("F", TextOf("whatStoryText"));
        Run("wait 2");
        // At the default delay of 0.05 s, each later letter lands every third frame (0.06 s), so
        // the 22nd letter arrives 21 × 0.06 = 1.26 s in, inside the 2 s wait.
        Assert.Equal("First Level of Story 1", TextOf("whatStoryText"));
        Assert.Equal("Recomended Gun : Pistol", TextOf("recomendedGunText"));
        Assert.Equal("Reward : 100$", TextOf("levelRewardText"));
        Assert.True(Shown("selectLevelBtn"));
        Image fill = Named("fillImage").GetComponent<Image>();
        Run("LevelSelection.LoadLevel", "wait 1");
        // The host builds mission scenes as empty scenes, so only the build index and the retained
        // fill are checked.
        Assert.Equal(4, Scene);
        Assert.Equal(1, fill.fillAmount);
    }

    [Fact]
    public void BackShowsOneAdAndReturnsToTheMenu()
    {
        WalkTo(2);
        // Only the output after this point is searched, so ads shown on the way in do not count.
        string entry = Printed;
        Run("LevelSelection.BckBtn", "wait 1");
        Assert.Contains("Unity Ads video shows", Printed.Substring(entry.Length));
        Assert.DoesNotContain("AdMob interstitial", Printed.Substring(entry.Length));
        Assert.Equal(1, Scene);
    }

    [Theory]
    [InlineData(2, "LevelSelection.Buy50GoldOffer", 500, 50)]
    [InlineData(2, "LevelSelection.Buy100GoldOffer", 800, 100)]
    [InlineData(2, "LevelSelection.Buy200GoldOffer", 1500, 200)]
    [InlineData(2, "LevelSelection.Buy400GoldOffer", 2500, 400)]
    [InlineData(3, "GunSelection.Buy100GoldOffer", 500, 100)]
    [InlineData(3, "GunSelection.Buy200GoldOffer", 800, 200)]
    [InlineData(3, "GunSelection.Buy300GoldOffer", 1500, 300)]
    [InlineData(3, "GunSelection.Buy400GoldOffer", 2500, 400)]
    public void CashBuysGoldAtItsExactPriceAndOneLessOpensTheCashDialog(int scene, string offer, int price, int gold)
    {
        // Both the prefix of the offer name and the dialog's Ok belong to that screen's component.
        string screen = offer.Split('.')[0];
        WalkTo(scene);
        // Example: with a price of 500, Cash is 499 and the purchase must fail. Gold stays 0
        // because the constructor cleared the prefs.
        PlayerPrefs.SetInt("Cash", price - 1);
        Run(screen + ".ShowStore", offer);
        Assert.True(Shown("cashDialog"));
        Assert.False(Shown("storeDialog"));
        Assert.Equal(price - 1, Pref("Cash"));
        Assert.Equal(0, Pref("Gold"));
        PlayerPrefs.SetInt("Cash", price);
        // With Cash at exactly 500, the same offer empties Cash and credits 50 Gold. The 5 frames
        // of "wait 0.1" give the gold label time to refresh.
        Run(screen + ".Ok", offer, "wait 0.1");
        Assert.False(Shown("cashDialog"));
        Assert.Equal(0, Pref("Cash"));
        Assert.Equal(gold, Pref("Gold"));
        Assert.Equal(gold.ToString(), TextOf("gold"));
    }

    [Fact]
    public void StoreDialogsOpenOneAtATimeAndOkClosesThem()
    {
        WalkTo(2);
        Run("LevelSelection.ShowStore");
        Assert.True(Shown("storeDialog"));
        Assert.False(Shown("guns[0]"));
        Run("LevelSelection.ShowInApPurchases");
        Assert.True(Shown("inAppDialog"));
        Assert.False(Shown("storeDialog"));
        Run("LevelSelection.ShowAdsRemover");
        Assert.True(Shown("adsRemover"));
        Assert.False(Shown("inAppDialog"));
        Run("LevelSelection.ShowStoryRemover");
        Assert.True(Shown("storyUnlocker"));
        Assert.False(Shown("adsRemover"));
        // "storyUnlocker" is not checked here, so opening storyUnlocker3 may leave it showing.
        Run("LevelSelection.ShowStoryRemover3");
        Assert.True(Shown("storyUnlocker3"));
        Run("LevelSelection.Ok");
        Assert.False(Shown("storyUnlocker"));
        Assert.False(Shown("storyUnlocker3"));
        Assert.True(Shown("guns[0]"));
    }

    [Theory]
    [InlineData(2, "LevelSelection.Buy100GoldInApp")]
    [InlineData(3, "GunSelection.Buy100GoldInApp")]
    public void AnUnpaidPurchaseEndsInTheFailedDialog(int scene, string purchase)
    {
        WalkTo(scene);
        // paysForTests is off, so the stub controller answers with OnPurchaseFailed and
        // PaymentDeclined, and the test expects that reason to be printed.
        Run(purchase);
        Assert.True(Shown("purchasesFailedDia"));
        Assert.False(Shown("purchasesSuccessDia"));
        Assert.Equal(0, Pref("Gold"));
        Assert.Contains("PaymentDeclined", Printed);
    }

    [Fact]
    public void GunsAreBrowsedUnlockedAndSelectedForLevelSelection()
    {
        WalkTo(3);
        // The host set prices to {0, 100, 200, 300, 400}, so gun 2 costs the 200 shown.
        Run("GunSelection.ActiveCras 2", "GunSelection.ShowGunName 2", "wait 0.1");
        Assert.True(Shown("guns[2]"));
        Assert.True(Shown("gunsSpecs[2]"));
        Assert.False(Shown("guns[0]"));
        Assert.Equal("M4", TextOf("gunName"));
        Assert.Equal("200 GOLD", TextOf("price"));
        Assert.True(Shown("lockBtn"));
        Assert.False(Shown("selectbtn"));
        PlayerPrefs.SetInt("Gold", 200);
        Run("GunSelection.Unlock", "wait 0.1");
        Assert.Equal(0, Pref("Gold"));
        Assert.True(Shown("selectbtn"));
        Assert.False(Shown("lockBtn"));
        Run("GunSelection.Select", "GunSelection.PreviousLevel", "wait 1");
        Assert.Equal(2, Scene);
        // This guns[2] belongs to LevelSelection and is rebuilt by the host with every object
        // active, so guns[0] being hidden shows that the choice carried across the load.
        Assert.True(Shown("guns[2]"));
        Assert.False(Shown("guns[0]"));
    }

    [Fact]
    public void FreeGoldForAVideo()
    {
        WalkTo(3);
        // Gold is checked without a wait. This holds when the reward comes from resultCallback,
        // which the stub calls with Finished before Show returns.
        Run("GunSelection.FreeGold");
        Assert.Equal(20, Pref("Gold"));
        Assert.True(Shown("yesAdsDia"));
        Assert.Contains("Unity Ads video shows", Printed);
    }

    [Fact]
    public void RemovingAdsHidesTheButtonOncePaid()
    {
        WalkTo(3);
        // This first attempt is declined and leaves the button in place. The second attempt is
        // paid through ProcessPurchase.
        Run("GunSelection.RemoveAds");
        Assert.True(Shown("removeAdButton"));
        UnityPurchasing.paysForTests = true;
        Run("GunSelection.RemoveAds");
        Assert.Equal(1, Pref("ShowAds"));
        Assert.False(Shown("removeAdButton"));
    }

    [Theory]
    [InlineData("ShowInappPanel", "showInapp")]
    [InlineData("ShowStoryPanel", "showStory")]
    [InlineData("ShowLevelsPanel", "showLevels")]
    [InlineData("ShowGunsPanel", "showGun")]
    [InlineData("ShowLevelsInfo", "showLevelInfo")]
    public void EachTutorialPanelShowsUnderItsOwnMethodOnce(string method, string panel)
    {
        WalkTo(2);
        Run("TutorialLevelSelection." + method);
        foreach (string each in new[] { "showInapp", "showStory", "showLevels", "showGun", "showLevelInfo" })
        {
            Assert.Equal(each == panel, Shown(each));
        }
        // Reenter reloads level selection, and the host builds it with all five panels hidden. A
        // panel still hidden after the second call means the method did not show it again.
        Reenter();
        Run("TutorialLevelSelection." + method);
        Assert.False(Shown(panel));
    }
}
