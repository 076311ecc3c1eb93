/*
 * Plain stand-in of the AdMob glue script, an ad service that is not rebuilt: it prints what it
 * shows, and has a rewarded video loaded only when told so.
 */
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public bool rewardedVideoLoaded;

    public void ShowInterstitial() => print("AdMob: interstitial shown");
    public bool IsRewardedVideoHasBeenLoaded() => rewardedVideoLoaded;
    public void ShowRewardedVideo() => print("AdMob: rewarded video shown");
}
