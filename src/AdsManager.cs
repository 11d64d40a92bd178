/*
 * Keeps one persistent ad object that shows a bottom banner and preloads an interstitial when it
 * wakes. Awake creates the interstitial, calls Showbanner (which builds the banner only while none
 * exists), then loads the interstitial. ShowIintertitial later reloads it and shows it if it is
 * ready. Requests use the same PlayerPrefs check as the other ad scripts: 1 gives a plain request,
 * and any other value adds the "npa" extra.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    public bool intersitialLoaded;
    public bool intersititalClosed;
    private const string interstitalAdId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private const string bannerADid = "";
    static public AdsManager Instance { get; set; }


    InterstitialAd interstitialAd;
    AdRequest request;
    private BannerView bannerview;

    void Awake()     {
        if (Instance == null)         {
            Instance = this;
        }         else         {
            // Returning stops a duplicate from creating a second banner and interstitial.
            Destroy(gameObject); return;         }
        DontDestroyOnLoad(gameObject);
        interstitialAd = new InterstitialAd(interstitalAdId);
        Showbanner();
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
            request = new AdRequest.Builder().Build();
        else
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        interstitialAd.LoadAd(request);
    }
    
    /// <summary>
    /// Creates a bottom banner, loads it with a request that matches the stored consent value, and
    /// calls Show right after LoadAd without waiting for the load event.
    /// </summary>
    public void RequestBanner()     {
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
        {//if user gave you consent to use personal data
            bannerview = new BannerView(bannerADid, AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerview.LoadAd(request);
        }
        else
        {
            //if user didn't give consent, request non-personalized ads
            bannerview = new BannerView(bannerADid, AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().AddExtra("npa", "1").Build();
            bannerview.LoadAd(request);
        }

        bannerview.Show();     }
    
    public void Showbanner()     {
        // Because of this null check, repeated calls reuse the existing banner, while the log line
        // prints either way.
        if (bannerview == null)         {
            RequestBanner();         }
        Debug.Log("the banner is Shown ");
    }
    
    public void ShowIintertitial()     {
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
            request = new AdRequest.Builder().Build();
        else
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        // Each call rebuilds the request and starts a load before checking IsLoaded, so whether
        // Show runs depends on the ad's state at that check.
        interstitialAd.LoadAd(request);
        if (interstitialAd.IsLoaded())
        {
            intersitialLoaded = true;
            interstitialAd.Show();
            print("loaded and showed interstitial ");
        }
        else
            print("Not Ready Yet ");
        // Removing and then adding leaves a single close handler attached.
        interstitialAd.OnAdClosed -= InterstitalAd_onAdClosed;
        interstitialAd.OnAdClosed += InterstitalAd_onAdClosed;
    }
    
    private void InterstitalAd_onAdClosed(object sender, System.EventArgs e)
    {
        print("succes, the ad is closed now");
        intersitialLoaded = false;
        intersititalClosed = true;
    } }
