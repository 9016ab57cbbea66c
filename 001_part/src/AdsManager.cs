/*
 * Shows two kinds of full-screen ads: an AdMob interstitial, requested at Start and requested
 * again each time one is closed, and a Unity Ads rewarded video placement. The interstitial field
 * holds the one current ad, and showInterstitialAd displays it only once it has loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    
    private InterstitialAd interstitial;

    // Use this for initialization
    void Start()
    {
        // Loads the first interstitial early so one can be ready by the time it is needed.
        RequestInterstitial();     
    }

    private void RequestInterstitial()
    {

        string testId = "ca-app-pub-3940256099942544/1033173712";
        string id = "ca-app-pub-0000000000000000/0000000000";

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(id);

        // Called when the ad is closed.
        interstitial.OnAdClosed += onAddClosed;

        // Create an empty ad request.
        AdRequest request = getAdRequest();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    private AdRequest getAdRequest()
    {
        AdRequest request = new AdRequest.Builder().Build();
        return request;
    }

    // Handle the Interstitial closed event.
    private void onAddClosed(object sender, EventArgs e)
    {
        // The closed ad is released and cleared, and a new one is requested in its place, so each
        // later show uses a fresh load.
        interstitial.Destroy();
        interstitial = null;
        RequestInterstitial();
    }

    //call to show the add
    public void showInterstitialAd()
    {
        // Nothing happens if the ad is still loading, failed to load, or was cleared. The request
        // is not queued for later.
        if (this.interstitial != null && this.interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }


    public void showVideoAds()
    {
        // If the placement is not ready, the request is dropped with a log message and not
        // retried.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Debug.Log("add not ready yet");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Each outcome is only logged, and no reward is given here.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");               
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");                
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
