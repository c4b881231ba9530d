/*
 * Handles the Escape key. On release it quits the application in the main menu. On a gameboard it
 * dispatches GoToMainMenuEvent and then shows that board's exit interstitial if the ad config
 * lists it. A WebViewEvent keyed "Open" blocks this until one keyed "Closed" arrives. The
 * dispatcher arrives through RegisterEventDispatcher and must be set before Escape is released on
 * a gameboard.
 */
using Soomla.Store;
using UnityEngine;
using Utils;

namespace Alverix
{
    public class ExitGame : MonoBehaviour, ICommunicant
    {
        IEventDispatcher eventDispatcher;
        [SerializeField] bool inMainMenu;
        bool isLocked;
        GetAdsData adsData;
        AdMobScript admobScript;
        int gbNumber;
        string interstitialName;
                        

        /// <summary>
        /// GameboardStatus is read once here, so the ad name stays fixed for this object's
        /// lifetime.
        /// </summary>
        void Start()
        {
            admobScript = Dependencies.Get<AdMobScript>();
            adsData = Dependencies.Get<GetAdsData>();

            // currentGameboard is 0-based, so index 2 is gameboard 3, which gives the name "AD3B".
            gbNumber = GameboardStatus.currentGameboard + 1;
            interstitialName = "AD" + gbNumber + "B"; //find the adname by string
        }

        void OnEnable()
        {
            GlobalEvents.AddListener<WebViewEvent>(LockExit);
        }

        void OnDisable()
        {
            GlobalEvents.RemoveListener<WebViewEvent>(LockExit);
        }

        void LockExit(WebViewEvent evt)
        {
            Debug.Log(evt.Key);
            // Keys other than "Open" and "Closed" leave the lock as it is.
            if (evt.Key == "Open")
            {
                isLocked = true;
            }
            else if (evt.Key == "Closed")
            {
                isLocked = false;
            }
        }


        // Update is called once per frame
        void Update()
        {
            // GetKeyUp is true only on the frame of release, so one press triggers one exit.
            if (Input.GetKeyUp(KeyCode.Escape) && !isLocked)
            {                                
                if (inMainMenu)
                {
                    Debug.Log("Quit Game");
                    Application.Quit();
                }
                else if (!inMainMenu)
                {
                    Debug.Log("Exit Gameboard");
                    eventDispatcher.Invoke(new GoToMainMenuEvent());
                    ShowInterstitial();
                }
            }
        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        void ShowInterstitial()
        {
            if(adsData.CheckIfAdExistByString(interstitialName))
            {
                // Gameboard 1 passes 17, which AdMobScript lowers by one to slot index 16.
                // Gameboard 16 reaches index 31, just below the boot-up slot at 32.
                admobScript.ShowInterstitial(gbNumber + 16);
            }
        }
    }
}
