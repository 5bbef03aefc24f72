/*
 * Checks gameplay rules and failure paths as xUnit tests run against the game's scenes. Each test
 * seeds PlayerPrefs or a test switch such as Advertisement.ready or UnityPurchasing.paysForTests,
 * moves to a scene with WalkTo, and drives it with Run steps that name either a handler call or a
 * "wait" in seconds. It then asserts on saved prefs, shown objects, texts and the printed log.
 * Prefs are set before WalkTo when the scene must read them on entry, and after it when only the
 * next action should see them.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LockLevelsBeyondTheButtonsUnlockThemAll()
    {
        // 40 lies beyond the level buttons, so button 29, the last one checked, must still be
        // interactable, the level bar full and the shown level 41, which is LockLevels plus one.
        PlayerPrefs.SetInt("LockLevels", 40);
        WalkTo(2);
        Assert.True(Interactable(29));
        Assert.Equal(1, Named("lvlImage").GetComponent<Image>().fillAmount);
        Assert.Equal("Lvl 41", TextOf("playerLvl"));
    }

    [Fact]
    public void EntriesRotateAdMobUnityAdsAndChartboost()
    {
        // Entering prints an AdMob ad, then a Unity Ads video, then Chartboost only caching
        // without showing; the second round of three ends with the cached Chartboost ad actually
        // shown.
        WalkTo(2);
        Assert.Contains("AdMob interstitial", Printed);
        Assert.Contains("Unity Ads video", Reenter());
        string third = Reenter();
        Assert.Contains("Chartboost caches", third);
        Assert.DoesNotContain(" shows", third);
        Assert.Contains("AdMob interstitial", Reenter());
        Assert.Contains("Unity Ads video", Reenter());
        Assert.Contains("Chartboost interstitial shows", Reenter());
    }

    [Fact]
    public void NoAdsOnceAdsAreRemoved()
    {
        // ShowAds 1 is the same value the no-ads purchase stores below; going back, replaying and
        // loading a level must then print no shown ad and nothing from Chartboost.
        PlayerPrefs.SetInt("ShowAds", 1);
        WalkTo(2);
        Run("LevelSelection.BckBtn", "wait 1", "MyMainMenu.Play", "wait 1", "LevelSelection.LoadTheLevel 3", "wait 1");
        Assert.DoesNotContain(" shows", Printed);
        Assert.DoesNotContain("Chartboost", Printed);
        Assert.False(Shown("removeAdButton"));
    }

    [Fact]
    public void BackShowsAnAdMobInterstitialWhenNoVideoIsReady()
    {
        WalkTo(2);
        Advertisement.ready = false;
        // The log length at entry is kept so that only output printed after the back press is
        // searched, skipping the AdMob ad printed on entering.
        string entry = Printed;
        Run("LevelSelection.BckBtn");
        Assert.Contains("AdMob interstitial", Printed.Substring(entry.Length));
    }

    [Fact]
    public void NoFreeGoldWithoutAVideo()
    {
        WalkTo(3);
        // With no video ready, free gold must leave Gold at 0 and open the no-ads dialog instead
        // of the reward one.
        Advertisement.ready = false;
        Run("GunSelection.FreeGold");
        Assert.Equal(0, Pref("Gold"));
        Assert.True(Shown("noAdsDia"));
        Assert.False(Shown("yesAdsDia"));
    }

    [Fact]
    public void TooLittleGoldOpensTheStoreAndLeavesTheGunLocked()
    {
        WalkTo(3);
        // 199 gold is not enough for gun 2, so Unlock must open the store, hide that gun, keep the
        // gold and leave the lock button; Ok then closes the store and shows the gun again.
        PlayerPrefs.SetInt("Gold", 199);
        Run("GunSelection.ActiveCras 2", "GunSelection.Unlock", "wait 0.1");
        Assert.True(Shown("storeDialog"));
        Assert.False(Shown("guns[2]"));
        Assert.Equal(199, Pref("Gold"));
        Assert.True(Shown("lockBtn"));
        Run("GunSelection.Ok");
        Assert.False(Shown("storeDialog"));
        Assert.True(Shown("guns[2]"));
    }

    [Fact]
    public void GunSelectionHintsShowOncePerDevice()
    {
        WalkTo(3);
        Assert.False(Shown("storeGOB"));
        // The hints appear only after a short wait; on the second visit through level 3 the same
        // call must find them already used and keep them hidden.
        Run("wait 0.2", "GunSelection.ShowInappTut");
        Assert.True(Shown("storeGOB"));
        Assert.True(Shown("inappGOB"));
        Run("GunSelection.PreviousLevel", "wait 1", "LevelSelection.LoadTheLevel 3", "wait 2", "GunSelection.ShowInappTut");
        Assert.False(Shown("storeGOB"));
        Assert.False(Shown("inappGOB"));
    }

    [Fact]
    public void ANewMissionTextReplacesOneStillBeingTyped()
    {
        WalkTo(2);
        // The second story text starts before the first one finishes typing; after 2 seconds only
        // the text for story index 5 may remain.
        Run("LevelSelection.LevelOfStory 4", "LevelSelection.LevelOfStory 5", "wait 2");
        Assert.Equal("2nd Level of Story 1", TextOf("whatStoryText"));
    }

    [Theory]
    [InlineData(2, "LevelSelection.Buy100GoldInApp", "Gold", 100, "100 Golds")]
    [InlineData(2, "LevelSelection.Buy200GoldInApp", "Gold", 200, "200 Golds")]
    [InlineData(2, "LevelSelection.Buy300GoldInApp", "Gold", 300, "300 Golds")]
    [InlineData(2, "LevelSelection.Buy400GoldInApp", "Gold", 400, "400 Golds")]
    [InlineData(2, "LevelSelection.BuyThirdStory", "LockLevels", 20, "Unlocked this Story")]
    [InlineData(2, "LevelSelection.BuyNoAdsInApp", "ShowAds", 1, "wont be seeing any Ad")]
    [InlineData(3, "GunSelection.Buy100GoldInApp", "Gold", 100, "100 Golds")]
    [InlineData(3, "GunSelection.Buy200GoldInApp", "Gold", 200, "200 Golds")]
    [InlineData(3, "GunSelection.Buy300GoldInApp", "Gold", 300, "300 Golds")]
    [InlineData(3, "GunSelection.Buy400GoldInApp", "Gold", 400, "400 Golds")]
    [InlineData(3, "GunSelection.BuyFirstStory", "LockLevels", 10, "Unlocked the Story 2")]
    [InlineData(3, "GunSelection.BuyNoAdsInApp", "ShowAds", 1, "wont be seeing any Ad")]
    public void APaidPurchaseGrantsItsProduct(int scene, string purchase, string pref, int value, string text)
    {
        WalkTo(scene);
        // With paysForTests set, each product must set its pref to the listed value, open only the
        // success dialog and show its own text.
        UnityPurchasing.paysForTests = true;
        Run(purchase);
        Assert.Equal(value, Pref(pref));
        Assert.True(Shown("purchasesSuccessDia"));
        Assert.False(Shown("purchasesFailedDia"));
        Assert.Contains(text, TextOf("purchasesSuccText"));
    }

    [Fact]
    public void ABoughtStoryUnlocksItsMissionsAtOnce()
    {
        WalkTo(2);
        // Buying story 1 sets LockLevels to 10, so mission 10 opens at once while 11 stays locked
        // and the story unlock button hides.
        UnityPurchasing.paysForTests = true;
        Run("LevelSelection.BuyFirstStory");
        Assert.Equal(10, Pref("LockLevels"));
        Assert.True(Interactable(10));
        Assert.False(Interactable(11));
        Assert.False(Shown("storyUnlockerButton"));
    }
}
