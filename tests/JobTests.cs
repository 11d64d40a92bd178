using System;
using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The scripts share static state: the singletons, PlayerPrefs and the ad network.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    const string Consent = "PR#1#GDPR23";
    readonly StringWriter output = new StringWriter();
    readonly List<GameObject> scene = new List<GameObject>();

    public JobTests()
    {
        // Clearing both Instance fields keeps a manager from an earlier test from staying
        // Instance.
        AdManager.Instance = null;
        AdsManager.Instance = null;
        // Answer loads requests left by an earlier test and Close runs any ad left on screen. Both
        // run before SetOut, so their output goes to the earlier writer, not this test's buffer.
        AdNetwork.Answer();
        AdNetwork.Close();
        // With consent 0, the tests expect every request line to carry npa=1; with 1 they expect
        // the request line without it.
        PlayerPrefs.SetInt(Consent, 0);
        Console.SetOut(output);
    }

    /// <summary>
    /// Each Destroy sends OnDestroy to the components on that object. The banner test depends on
    /// this to see its destroyed line.
    /// </summary>
    public void Dispose() => scene.ForEach(UnityEngine.Object.Destroy);

    T Add<T>() where T : MonoBehaviour, new()
    {
        scene.Add(new GameObject());
        // scene[^1] is the GameObject added on the line above, so each component gets its own
        // object.
        return scene[^1].AddComponent<T>();
    }

    string[] Lines()
    {
        // RemoveEmptyEntries drops the empty piece after the final newline.
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        output.GetStringBuilder().Clear();
        return lines;
    }

    [Fact]
    public void AdManagerStartsUpAsSingletonAndPreloadsBothAds()
    {
        var first = Add<AdManager>();
        var second = Add<AdManager>();
        Assert.Same(first, AdManager.Instance);
        var lines = Lines();
        Assert.Contains("request interstitial \"\" npa=1", lines);
        Assert.Contains("request rewarded video \"YOUR_REWARDED_VIDEO_AD_UNIT_ID\" npa=1", lines);

        // The flag is set on the second manager, which is not Instance, and the test expects the
        // frame to print nothing.
        second.Givehim = true;
        MonoBehaviour.RunFrame();
        Assert.Empty(Lines());

        AdManager.Instance = null;
        PlayerPrefs.SetInt(Consent, 1);
        Add<AdManager>();
        Assert.Contains("request rewarded video \"YOUR_REWARDED_VIDEO_AD_UNIT_ID\"", Lines());
    }

    [Fact]
    public void AdManagerRewardsTheWatchedVideo()
    {
        var adManager = Add<AdManager>();
        // Answering loads both preloaded ads, and the following Lines call discards the request
        // lines.
        AdNetwork.Answer();
        Lines();
        adManager.ShowRewardVideo();
        Assert.Equal(new[] { "rewarded video \"YOUR_REWARDED_VIDEO_AD_UNIT_ID\" shown" }, Lines());
        AdNetwork.Close();
        Assert.True(adManager.Givehim);
        MonoBehaviour.RunFrame();
        Assert.Contains("player is rewarded", Lines());

        // The stub's Show clears the loaded flag, so a second show finds no video and writes
        // nothing.
        adManager.ShowRewardVideo();
        Assert.Empty(Lines());
    }

    [Fact]
    public void AdManagerShowsInterstitialWhenLoadedAndReloadsOnClose()
    {
        var adManager = Add<AdManager>();
        Lines();
        adManager.ShowInterstitial();
        Assert.Equal(new[] { "not Loaded yet" }, Lines());
        Assert.False(adManager.InterstitialLoaded);

        AdNetwork.Answer();
        adManager.ShowInterstitial();
        Assert.True(adManager.InterstitialLoaded);
        // The order shows that a new request follows the script's message right after the show.
        Assert.Equal(new[] { "interstitial \"\" shown", "Interstitial Loaded and Showed", "request interstitial \"\" npa=1" }, Lines());

        AdNetwork.Close();
        Assert.Equal(new[] { "request interstitial \"\" npa=1", "interstitial is closed" }, Lines());
        Assert.False(adManager.InterstitialLoaded);
        Assert.True(adManager.IntersititialClosed);
    }

    [Fact]
    public void AdsManagerStartsUpAsSingletonWithBannerFollowingConsent()
    {
        var first = Add<AdsManager>();
        Assert.Equal(new[]
        {
            "request banner \"\" npa=1", "banner \"\" shown at Bottom", "the banner is Shown ",
            "request interstitial \"YOUR_INTERSTITIAL_AD_UNIT_ID\" npa=1",
        }, Lines());
        Add<AdsManager>();
        Assert.Empty(Lines());
        Assert.Same(first, AdsManager.Instance);

        AdsManager.Instance = null;
        PlayerPrefs.SetInt(Consent, 1);
        Add<AdsManager>();
        Assert.Contains("request banner \"\"", Lines());
    }

    [Fact]
    public void AdsManagerShowsInterstitialOnlyAfterAnEarlierLoad()
    {
        var adsManager = Add<AdsManager>();
        Lines();
        adsManager.ShowIintertitial();
        Assert.Equal(new[] { "request interstitial \"YOUR_INTERSTITIAL_AD_UNIT_ID\" npa=1", "Not Ready Yet " }, Lines());
        // Nothing had loaded when ShowIintertitial checked, so the flag stays false even though a
        // request was sent.
        Assert.False(adsManager.intersitialLoaded);

        AdNetwork.Answer();
        // Consent turns to 1 before the second show, so the request it sends has no npa extra.
        PlayerPrefs.SetInt(Consent, 1);
        adsManager.ShowIintertitial();
        Assert.True(adsManager.intersitialLoaded);
        Assert.Equal(new[]
        {
            "request interstitial \"YOUR_INTERSTITIAL_AD_UNIT_ID\"",
            "interstitial \"YOUR_INTERSTITIAL_AD_UNIT_ID\" shown", "loaded and showed interstitial ",
        }, Lines());

        AdNetwork.Close();
        Assert.Contains("succes, the ad is closed now", Lines());
        Assert.False(adsManager.intersitialLoaded);
        Assert.True(adsManager.intersititalClosed);
    }

    [Fact]
    public void BannerShowsOnceLoadedAndInterstitialOnlyWhenLoaded()
    {
        var banner = Add<Banner>();
        MonoBehaviour.RunFrame();
        Assert.Equal(new[]
        {
            "request banner \"YOUR_BANNER_AD_UNIT_ID\" npa=1", "request interstitial \"your interstial ad id here\" npa=1",
        }, Lines());
        // Before Answer nothing is loaded, so show writes nothing.
        banner.show();
        Assert.Empty(Lines());

        AdNetwork.Answer();
        // Answer runs the callbacks in request order: the banner's OnAdLoaded first, then the
        // interstitial's loaded flag.
        Assert.Equal(new[] { "loaded", "banner \"YOUR_BANNER_AD_UNIT_ID\" shown at Bottom" }, Lines());
        banner.show();
        Assert.Equal(new[] { "interstitial \"your interstial ad id here\" shown" }, Lines());
        UnityEngine.Object.Destroy(banner.gameObject);
        Assert.Equal(new[] { "banner \"YOUR_BANNER_AD_UNIT_ID\" destroyed" }, Lines());

        PlayerPrefs.SetInt(Consent, 1);
        Add<Banner>();
        MonoBehaviour.RunFrame();
        Assert.Contains("request banner \"YOUR_BANNER_AD_UNIT_ID\"", Lines());
    }

    [Fact]
    public void StoreButtonsOpenTheirPages()
    {
        Add<More>().MoreUs();
        Add<Rate>().RateUs();
        var webURL = Add<WebURLScript>();
        webURL.btnOne();
        webURL.btnTwo();
        // The four URLs appear in the order the buttons were pressed.
        Assert.Equal(new[]
        {
            "OpenURL market://developer?id=SampleStudio.Games",
            "OpenURL market://details?id=com.example.bounceball",
            "OpenURL https://play.google.com/store/apps/developer?id=Daltania.Inc",
            "OpenURL https://play.google.com/store/apps/developer?id=Daltania.Inc",
        }, Lines());
    }
}
