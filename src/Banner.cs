/*
 * Requests a bottom banner and an interstitial when the object starts. The banner is shown once
 * its load event fires, and the interstitial only when show() is called and it is ready. Both
 * requests add the "npa" extra unless the stored PlayerPrefs integer equals 1.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Banner : MonoBehaviour
{
    InterstitialAd interstitial;
    private BannerView bannerView;
    AdRequest request;

    private void Start()
    {
        RequestBanner();
        RequestInterstitial();
    }

    public void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
            request = new AdRequest.Builder().Build();
        else
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        bannerView.LoadAd(request);
        // The handler is attached after LoadAd, and HandleOnAdLoaded calls Show on the current
        // bannerView.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
    }

    private void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("loaded");
        bannerView.Show();
    }

    private void OnDestroy()
    {
        // The null-conditional call skips Destroy if no banner was created.
        bannerView?.Destroy();
    }

    public void RequestInterstitial()
    {
        string adUnitId = "your interstial ad id here";
        interstitial = new InterstitialAd(adUnitId);
        AdRequest interstitialRequest;
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
            interstitialRequest = new AdRequest.Builder().Build();
        else
            interstitialRequest = new AdRequest.Builder().AddExtra("npa", "1").Build();
        interstitial.LoadAd(interstitialRequest);
    }

    public void show()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
