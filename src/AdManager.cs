/*
 * Keeps one persistent ad object that preloads an interstitial and a rewarded video at startup and
 * offers calls to show them. Each request is built from a stored PlayerPrefs integer: a value of 1
 * gives a plain request, and any other value, including an unset key (which reads as 0), adds the
 * "npa" extra set to "1". Public flags record that an interstitial was shown or closed and that a
 * reward was earned.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
    public bool InterstitialLoaded;
    public bool IntersititialClosed;
    public bool Givehim;
    private const string InterstitialAdId = "";
    private const string RewardVideoAdId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
    static public AdManager Instance { get; set; }
    InterstitialAd interstitialAd;
    RewardBasedVideoAd rewardBasedVideo;
    AdRequest request;
    AdRequest rewardVideoRequest;

    void Awake()     {
        if (Instance == null)         {
            Instance = this;
        }         else         {
            // Returning here stops a duplicate from loading ads or subscribing handlers before it
            // is destroyed, so the first instance stays the only one.
            Destroy(gameObject); return;         }
        DontDestroyOnLoad(gameObject);
        interstitialAd = new InterstitialAd(InterstitialAdId);
        if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
            request = new AdRequest.Builder().Build();
        else
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        interstitialAd.LoadAd(request);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        if (PlayerPrefs.GetInt("PR#1#GDPR23")==1)
            //if user gave you consent to use personal data
            rewardVideoRequest = new AdRequest.Builder().Build();
        else
            //if user didn't give consent, request non-personalized ads
            rewardVideoRequest = new AdRequest.Builder().AddExtra("npa", "1").Build();
        rewardBasedVideo.LoadAd(rewardVideoRequest, RewardVideoAdId);
        // Only the rewarded event is subscribed here, and its handler just sets Givehim to true.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }
    
    void Update()     {
        // Once a reward sets Givehim, this message prints on every frame until something sets the
        // flag back to false.
        if (Givehim)         {
            print("player is rewarded");
        }
    }
    
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)     {
        Givehim = true;
    }
    
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)     {
        
    }
    
    public void ShowRewardVideo()     {
        if (rewardBasedVideo.IsLoaded())       
    {
            rewardBasedVideo.Show();
        }   }
    
    public void ShowInterstitial()     {
        if (interstitialAd.IsLoaded())
        { 
            // After showing, the next interstitial is requested at once with the current consent
            // value, so a later call can find one ready.
            InterstitialLoaded = true;
            interstitialAd.Show();
            print("Interstitial Loaded and Showed");
            if (PlayerPrefs.GetInt("PR#1#GDPR23") == 1)
                request = new AdRequest.Builder().Build();
            else
                request = new AdRequest.Builder().AddExtra("npa", "1").Build();
            interstitialAd.LoadAd(request);
        }
        else
        {
            print("not Loaded yet");         }
        // Removing the handler before adding it keeps exactly one close handler attached, however
        // many times this method runs.
        interstitialAd.OnAdClosed -= Interstitial_onAdClosed;
        interstitialAd.OnAdClosed += Interstitial_onAdClosed;
    }
    
    private void Interstitial_onAdClosed(object sender, System.EventArgs e)
    {
        // Reloads with the request last stored by Awake or ShowInterstitial.
        interstitialAd.LoadAd(request);
        print("interstitial is closed");
        InterstitialLoaded = false;
        IntersititialClosed = true;
    } }
