/*
 * Listens for animation start and stop events on every configured LocalEvents source and reacts to
 * two keys: "FinishedGameboard" pops up the bear animation and "CompletedGameboard" runs the
 * completion step. Start events defer the reaction by mrBearDelay seconds through Invoke, while
 * stop events react at once. Completion may show an interstitial ad, then raises a global
 * GameboardCompletionEvent, which GameboardCompletion listens for.
 */
using UnityEngine;
using Utils;

public class GeneralGameboardFunctions : MonoBehaviour
{
    [SerializeField] private AnimationController bearController = default;
    [SerializeField] private LocalEvents[] localEvents = default;
    [SerializeField] private bool logStopEvents = default, logStartEvents = default;
    [SerializeField] private float mrBearDelay = default;

    /// <summary>
    /// Subscribes on enable and unsubscribes in OnDisable with the same handlers, so a disabled
    /// object receives no events; localEvents must be assigned or the loop throws.
    /// </summary>
    protected void OnEnable()
    {
        for (int i = 0; i < localEvents.Length; i++)
        {
            localEvents[i].AddListener<AnimationStartEvent>(AnimationStartEvents);
            localEvents[i].AddListener<AnimationStopEvent>(AnimationStopEvents);
        }
    }
    protected void OnDisable()
    {
        for (int i = 0; i < localEvents.Length; i++)
        {
            localEvents[i].RemoveListener<AnimationStartEvent>(AnimationStartEvents);
            localEvents[i].RemoveListener<AnimationStopEvent>(AnimationStopEvents);
        }
    }

    private void AnimationStopEvents(AnimationStopEvent evt)
    {
        if (logStopEvents)
        {
            Debug.Log("[Animation Stop Event] " + evt.Key);
        }
        switch (evt.Key)
        {
            case "FinishedGameboard":
                PlayBearAnimation();
                break;
            case "CompletedGameboard":
                CompletedGameboard();
                break;
        }
    }

    private void AnimationStartEvents(AnimationStartEvent evt)
    {
        if (logStartEvents)
        {
            Debug.Log("[Animation Start Event] " + evt.Key);
        }
        switch (evt.Key)
        {
            case "FinishedGameboard":
                // Invoke finds the method by its name string, so renaming PlayBearAnimation or
                // CompletedGameboard breaks this delayed call without a compile error.
                Invoke("PlayBearAnimation", mrBearDelay);
                break;
            case "CompletedGameboard":
                Invoke("CompletedGameboard", mrBearDelay);
                break;
        }
    }

    public void PlayBearAnimation()
    {
        bearController.Play("pop up");
    }

    public void CompletedGameboard()
    {
        // Ads are considered only while "Ads-Removed" is 0, which is also what GetInt returns when
        // the key was never saved.
        if(PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            GetAdsData adsData = Dependencies.Get<GetAdsData>();
            // For selectedLvl 3 the name checked is "AD3B", and the interstitial index passed
            // below is 3 + 16 = 19.
            string interstitialName = "AD" + PlayerPrefs.GetInt("selectedLvl") + "B";
            if (adsData.CheckIfAdExistByString(interstitialName))
            {
                AdMobScript admobScript = Dependencies.Get<AdMobScript>();
                admobScript.ShowInterstitial(PlayerPrefs.GetInt("selectedLvl") + 16);
            }
        }

        // Raised whether or not an ad was shown.
        GlobalEvents.Invoke<GameboardCompletionEvent>(new GameboardCompletionEvent());
    }
}
