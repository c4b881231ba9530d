using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Utils;
using Alverix;

/// <summary>
/// Owns the two banners and a fixed table of interstitial slots. Slot numbers passed in are
/// 1-based.
/// </summary>
public class AdMobScript : IDisposable, IDependency {

    private BannerView bannerViewTop;
    private BannerView bannerViewBottom;
    /// <summary>
    /// The static storeSize is initialized before this instance field, so the array has 42 entries.
    /// </summary>
    private InterstitialAd[] interstitialList = new InterstitialAd[storeSize];
    private int currentInterstitial;
    /// <summary>
    /// Slots in use: 17 to 32 for gameboards, 33 for boot-up, 40 to 42 for idle ads.
    /// </summary>
    private static int storeSize = 42; //max possible ammount of interstitials in the current build

    public MainMenuButton[] menuButtons = new MainMenuButton[16];

    /// <summary>
    /// Every call destroys both banners first and then rebuilds them. An empty id, or ads being
    /// removed, leaves that banner gone.
    /// </summary>
    public void BannerLoop(string topBannerUnitID = "", string bottomBannerUnitID = "")
    {
        

        // Destroy releases the native view. Setting the field to null lets the null checks below
        // create a new one.
        if (bannerViewTop != null)
        {
            bannerViewTop.Destroy();
            bannerViewTop = null;
        }

        if (bannerViewBottom != null)
        {
            bannerViewBottom.Destroy();
            bannerViewBottom = null;
        }


        // A flag of 0 means ads are shown. Any other value shows no banner.
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if (topBannerUnitID != string.Empty)
            {
                if (bannerViewTop == null)
                {
                    RequestBannerTop(topBannerUnitID);
                }
                // RequestBannerTop always assigns bannerViewTop, so this call cannot hit null.
                bannerViewTop.Show();
            }

            if (bottomBannerUnitID != string.Empty)
            {
                if (bannerViewBottom == null)
                {
                    RequestBannerBottom(bottomBannerUnitID);
                }
                bannerViewBottom.Show();
            }
        }
    }    

    private void RequestBannerTop(string adUnitId)
    {
        bannerViewTop = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Called when an ad request has successfully loaded.
        bannerViewTop.OnAdLoaded += this.HandleAdLoaded;

        // Called when an ad request failed to load.
        bannerViewTop.OnAdFailedToLoad += this.HandleAdFailedToLoad;

        // HandleAdOpened is attached to OnAdLoaded, so both handlers run on load.
        bannerViewTop.OnAdLoaded += this.HandleAdOpened;

        // Called when the user returned from the app after an ad click.
        bannerViewTop.OnAdClosed += this.HandleAdClosed;

        // Called when the ad click caused the user to leave the application.
        bannerViewTop.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load the banner with the request.
        bannerViewTop.LoadAd(createAdRequest());
    }

    private void RequestBannerBottom(string adUnitId)
    {
        bannerViewBottom = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerViewBottom.OnAdLoaded += this.HandleAdLoaded;

        // Called when an ad request failed to load.
        bannerViewBottom.OnAdFailedToLoad += this.HandleAdFailedToLoad;

        // HandleAdOpened is attached to OnAdLoaded here too.
        bannerViewBottom.OnAdLoaded += this.HandleAdOpened;

        // Called when the user returned from the app after an ad click.
        bannerViewBottom.OnAdClosed += this.HandleAdClosed;

        // Called when the ad click caused the user to leave the application.
        bannerViewBottom.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load the banner with the request.
        bannerViewBottom.LoadAd(createAdRequest());
    }

    /// <summary>
    /// Slot 1 maps to index 0, so the valid slots are 1 to 42. An existing slot is never requested
    /// again until it has been shown and cleared.
    /// </summary>
    public void InterstitialCreator(int value, string adUnitId)
    {
        value -= 1;
        if (PlayerPrefs.GetInt("Ads-Removed") == 0 && interstitialList[value] == null)
        {
            RequestInterstitial(value, adUnitId);
        }

        
    }

    public delegate void OnInterstitialClosed();
    public event OnInterstitialClosed onInterstitialClosed;
    public InterstitialAd[] getInterstitialList{ get { return interstitialList; } }

    private void RequestInterstitial(int value, string adUnitId)
    {
        // Initialize an InterstitialAd.
        interstitialList[value] = new InterstitialAd(adUnitId);
        
        // Called when an ad request has successfully loaded.
        interstitialList[value].OnAdLoaded += HandleInterstitialLoaded;
        
        // Called when an ad request failed to load.
        interstitialList[value].OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        
        // Called when an ad is shown.
        interstitialList[value].OnAdOpening += HandleInterstitialOpened;
        
        // Called when the user closes the expanded ad, returning to the app.
        interstitialList[value].OnAdClosed += HandleInterstitialClosed;
        
        // Called when the ad click caused the user to leave the application.
        interstitialList[value].OnAdLeavingApplication += HandleInterstitialLeftApplication;        

        // Load the interstitial with the request.
        interstitialList[value].LoadAd(createAdRequest());        
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        // Every ad request is tagged for child-directed treatment, because this is a children's
        // game.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Unknown)
            .SetBirthday(new DateTime(2010, 1, 1))
            .TagForChildDirectedTreatment(true)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    /// <summary>
    /// Uses the same 1-based slot as InterstitialCreator. Nothing happens if the slot is empty or
    /// still loading.
    /// </summary>
    public void ShowInterstitial(int value)
    {
        value -= 1;
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if (interstitialList[value] != null && interstitialList[value].IsLoaded())
            {
                // Remembered so that the close handler destroys the slot that was actually shown.
                currentInterstitial = value;
                interstitialList[value].Show();
            }        
        }
        else
            Debug.Log("[AdMobScript] Interstital is: " + interstitialList[value] + " ads removed is: " + PlayerPrefs.GetInt("Ads-Removed")); 
    }

    #region banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {        
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {        
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {       
    }

    void HandleAdClosing(object sender, EventArgs args)
    {        
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Frees the failed ad's slot, so the next refresh can request a new ad for it.
    /// </summary>
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        int failed = Array.IndexOf(interstitialList, sender);
        interstitialList[failed].Destroy();
        interstitialList[failed] = null;
    }

    /// <summary>
    /// Pauses the game while the ad covers the screen.
    /// </summary>
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {        
        Time.timeScale = 0;
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Resumes the game and frees the slot, so the next refresh can request a new ad for it.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Time.timeScale = 1;

        Debug.Log("[AdMobScript] Closing current interstitial");
        interstitialList[currentInterstitial].Destroy();
        interstitialList[currentInterstitial] = null; 

        // Checked for null because the event may have no subscribers.
        if(onInterstitialClosed != null)
        {
            onInterstitialClosed();
        }
        Debug.Log("[AdMobScript] Current interstitial destroyed and set to null ");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }

    public void Dispose()
    {
        Debug.Log("This dispose function exists becauze Pieter was to lazy to write decent code.");
        // Empty ids destroy both banners and show none.
        BannerLoop(string.Empty, string.Empty);
        foreach (InterstitialAd interstitial in interstitialList)
        {
            if (interstitial != null)
            {
                interstitial.Destroy();
            }
        }
    }

    #endregion
}
