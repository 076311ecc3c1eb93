/*
 * Asks the first GoogleMobileAdsDemoScript in the scene to show an interstitial, so one must
 * exist.
 */
using UnityEngine;

public class AdsCalling : MonoBehaviour {
    void Start()
    {

    }
    void Update()
    {

    }

    public void ShowInterstialAd()
    {
         
        print("Call to Admob Ad");
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

    }
}
