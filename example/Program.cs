// The engine's part: the scene built in code, its frames, the stand-in ad network's answers and the
// person's presses and closes. A first argument is the consent that the consent screen would store.
using GoogleMobileAds.Api;
using UnityEngine;

if (args.Length > 0)
    PlayerPrefs.SetInt("PR#1#GDPR23", int.Parse(args[0]));

T Add<T>() where T : MonoBehaviour, new() => new GameObject().AddComponent<T>();

var adManager = Add<AdManager>();
var adsManager = Add<AdsManager>();
var banner = Add<Banner>();
var more = Add<More>();
var rate = Add<Rate>();
var webURL = Add<WebURLScript>();
Add<AdManager>();
Add<AdsManager>();

MonoBehaviour.RunFrame();
adManager.ShowInterstitial();
adsManager.ShowIintertitial();
AdNetwork.Answer();
MonoBehaviour.RunFrame();

adManager.ShowInterstitial();
AdNetwork.Close();
adManager.ShowRewardVideo();
AdNetwork.Close();
MonoBehaviour.RunFrame();
adsManager.ShowIintertitial();
AdNetwork.Close();
banner.show();
AdNetwork.Close();

more.MoreUs();
rate.RateUs();
webURL.btnOne();
webURL.btnTwo();
