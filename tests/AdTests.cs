/*
 * Checks the ad manager: that one instance comes from the AdManager asset and outlives a level
 * load, which calls of ShowAd show an ad, and what loads after an ad ends. AdManager keeps its own
 * check and show counts, which the tests set directly to reach the later cases.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : Scene
{
    [Fact]
    public void TheAdSystemLoadsItselfAtGameStartAndOnlyTheFirstCopySurvives()
    {
        var ad = Ads();
        Assert.True(ad != null);
        var copy = (GameObject)Object.Instantiate(Resources.Load("AdManager", typeof(GameObject)));
        // Instantiating the asset a second time gives a copy that is already destroyed, so the
        // first instance stays the only one.
        Assert.True(copy == null);
        Application.LoadLevel(0);
        Assert.Same(ad, AdManager.instance);
        Assert.True(ad != null);
        Host.Frame(1 / 60f);
        Assert.True(Advertisement.isInitialized);
    }

    [Fact]
    public void AdsShowOnTheFirstCheckThenOnEveryRestartGameCountthCheckAndNeverPast25()
    {
        Assert.False(AdManager.ShowAd());
        var ad = Ads();
        Assert.True(AdManager.CanShow);
        Assert.False(AdManager.ShowAd());
        Assert.Equal(1, ad.AdCheckCount);
        Host.Frame(1 / 60f);
        Assert.True(AdManager.ShowAd());
        // Every call counts one check, so the shows land on checks 2 and 11, and checks 3 to 10
        // show nothing.
        for (int check = 2; check < 10; check++) Assert.False(AdManager.ShowAd());
        Assert.True(AdManager.ShowAd());
        Assert.Equal(2, ad.AdShowCount);
        Assert.Equal(11, ad.AdCheckCount);
        ad.AdShowCount = 25;
        ad.AdCheckCount = 20;
        Assert.False(AdManager.ShowAd());
        Assert.Equal(21, ad.AdCheckCount);
    }

    [Fact]
    public void AfterAnAdTheNamedSceneLoadsThroughLoadingOrTheLevelReloads()
    {
        var ad = Ads();
        Host.Frame(1 / 60f);
        var panel = Loading();
        AdManager.ShowAd("Menu");
        Assert.Equal("", Application.loadedLevelName);
        Host.Frame(1 / 60f);
        Assert.Equal("Menu", Application.loadedLevelName);
        // The panel was shown for the load and then destroyed along with the old scene's objects.
        Assert.True(panel.activeSelf && panel == null);
        Assert.Equal("", typeof(AdManager).GetField("SceneName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ad));
        var menuPanel = Loading();
        ad.AdCheckCount = 10;
        Assert.True(AdManager.ShowAd());
        Host.Frame(1 / 60f);
        Assert.True(menuPanel == null);
        Assert.False(menuPanel.activeSelf);
        Assert.True(ad != null);
    }
}
