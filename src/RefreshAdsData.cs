/*
 * Drives ad loading while ads are not removed. On Awake, and again every refreshRate seconds, it
 * reruns the config download. It then creates the boot-up and idle interstitials and shows
 * whichever banners the config names. In the main menu state it also shows idle interstitials
 * after 10, 20 or 30 seconds without touches. Once Ads-Removed turns non-zero, it stops its
 * coroutines, unhooks from store events, drops its references and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class RefreshAdsData : MonoBehaviour
{
    private GetAdsData adsData;
    private AdMobScript admobScript;

    [SerializeField]
    private float refreshRate; //Time in seconds before retrieving new banner information.
    [SerializeField]
    private float idleInterstitialCooldown;

    string topBannerUnitID;
    string bottomBannerUnitID;
    private float theTimeToRefresh;

    private bool mayRefresh;

    [SerializeField]
    private StateMachine stateMachine;

    private bool disabled;

    /// <summary>
    /// There is one flag and one due time per idle slot; slot i (0 to 2) belongs to the ad
    /// ADIdle{i+1}0 and is shown with ShowInterstitial(40 + i).
    /// </summary>
    private bool[] allowedIdleInterstitials = new bool[3]; //set false.
    private float[] idleInterstitialTimes = new float[3];

    void Awake()
    {
        // Any balance change of any store good, such as the remove-ads purchase, clears both
        // banners.
        Soomla.Store.StoreEvents.OnGoodBalanceChanged += CheckBanners;           

        adsData = Dependencies.Get<GetAdsData>();
        admobScript = Dependencies.Get<AdMobScript>();

        theTimeToRefresh = Time.time + refreshRate; //sets the time to refresh to the time which the level is loaded + the interval set in the editor

        if(PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            StartCoroutine(RefreshData());
        }
        
        mayRefresh = true; 

        disabled = false;
        // StartUp becomes 1 only when the key has never been saved, so every later Awake writes 2;
        // GetAdsData.CheckBootUpAd reads this value.
        if (PlayerPrefs.HasKey("StartUp"))
        {
            PlayerPrefs.SetInt("StartUp", 2);
        }
        else
        {
            PlayerPrefs.SetInt("StartUp", 1);
        }
    }    
    
    private void CheckBanners(Soomla.Store.VirtualGood good, int balance, int amountAdded)
    {
        admobScript.BannerLoop(string.Empty, string.Empty);
    }

    void OnDestroy()
    {
        Soomla.Store.StoreEvents.OnGoodBalanceChanged -= CheckBanners;
    }

    private void LateUpdate()
    {        
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            CheckIdleInterstitials();

            // With refreshRate 60 and Awake at 0 s, the first refresh starts on the first frame
            // after 60 s, and the next about 60 s after that.
            if(mayRefresh && Time.time > theTimeToRefresh)
            {
                StartCoroutine(RefreshData());
                theTimeToRefresh = Time.time + refreshRate;
            }
        }
        else if(!disabled)
        {
            // A refresh still waiting for data, and later balance changes, would reach the
            // cleared fields below.
            StopAllCoroutines();
            Soomla.Store.StoreEvents.OnGoodBalanceChanged -= CheckBanners;
            // With ads removed, InitializeAds never yields, so it runs to the end at once and
            // clears the parsed list before the reference is dropped.
            StartCoroutine(adsData.InitializeAds());
            mayRefresh = false;
            disabled = true;
            adsData = null;
            admobScript = null;
            enabled = false;
        }
    }

    private IEnumerator RefreshData()
    {
        // The download runs as its own coroutine; this one polls hasData every frame and continues
        // only after some run has parsed a config.
        StartCoroutine(adsData.InitializeAds()); //Get the ads names
        while(!adsData.hasData)
        {
            yield return null;
        }

        if(adsData.CheckIfAdExistByString("ADBootUp")) //BootUp
        {
            if (adsData.CheckBootUpAd("ADBootUp"))
            {
                Debug.Log("[RefreshAdsData] Bootup ad exists and is true on this start");
                // The boot-up ad goes to slot index 32 (33 minus one). InterstitialCreator skips a
                // slot that already holds an ad, so later refreshes do not recreate it.
                admobScript.InterstitialCreator(33, adsData.GetAdCodeByString("ADBootUp"));                
                Debug.Log("[RefreshAdsData] Creating interstitial to show after the splash screen");
            }
        }
                
        topBannerUnitID = adsData.GetAdCodeByString("ADBannerA");
        bottomBannerUnitID = adsData.GetAdCodeByString("ADBannerB");

        for (int i = 1; i < 4; i++)
        {
            // For i = 1 to 3 this gives the names ADIdle10, ADIdle20 and ADIdle30, created at slot
            // indices 39, 40 and 41.
            string interstitialName = "ADIdle" + i + "0";

            if(adsData.CheckIfAdExistByString(interstitialName))
            {
                admobScript.InterstitialCreator(39 + i, adsData.GetAdCodeByString(interstitialName));

                // The timer is set only when a slot first becomes allowed, so a running countdown
                // is not pushed back by later refreshes. A slot missing from the config stays off
                // until it appears again.
                if (!allowedIdleInterstitials[(i - 1)])
                {
                    SetInterstitialTimer((i - 1), i);
                    allowedIdleInterstitials[(i - 1)] = true;
                }
            }
            else
            {
                allowedIdleInterstitials[(i - 1)] = false;
            }
        }      

        // When both ids are empty, banners that are already showing are left as they are.
        if (topBannerUnitID != string.Empty || bottomBannerUnitID != string.Empty)
        {
            admobScript.BannerLoop(topBannerUnitID, bottomBannerUnitID);
        }                
    }

    private void CheckIdleInterstitials()
    {
        if (Input.touchCount == 0)
        {
            // The current node is matched by its exact name, so idle ads appear only in the main
            // menu.
            if (stateMachine.GetNodeType.name == "State: Main Menu")
            {
                if (allowedIdleInterstitials[0] && Time.time > idleInterstitialTimes[0])
                {
                    admobScript.ShowInterstitial(40);
                    // The cooldown is restarted even when AdMobScript had no loaded ad to show. At
                    // 37.4 s with a cooldown of 60, the slot is next due after Floor(97.4) = 97 s.
                    idleInterstitialTimes[0] = Mathf.Floor(Time.time + idleInterstitialCooldown);
                }
                if (allowedIdleInterstitials[1] && Time.time > idleInterstitialTimes[1])
                {
                    admobScript.ShowInterstitial(41);
                    idleInterstitialTimes[1] = Mathf.Floor(Time.time + idleInterstitialCooldown);
                }
                if (allowedIdleInterstitials[2] && Time.time > idleInterstitialTimes[2])
                {
                    admobScript.ShowInterstitial(42);
                    idleInterstitialTimes[2] = Mathf.Floor(Time.time + idleInterstitialCooldown);
                }
            }
        }
        else //To make the interstitial come along with the first controllable touch
        {
            ResetInterstitialTimers();
        }               
    }

    private void SetInterstitialTimer(int index, int tens)
    {
        idleInterstitialTimes[index] = Mathf.Floor(Time.time + (tens * 10)); //first int = index, second = times 10 to give 10 20 30 seconds of idle play before an interstitial pops
    }

    private void ResetInterstitialTimers()
    {
        idleInterstitialTimes[0] = Mathf.Floor(Time.time + 10);
        idleInterstitialTimes[1] = Mathf.Floor(Time.time + 20);
        idleInterstitialTimes[2] = Mathf.Floor(Time.time + 30);
    }
}
