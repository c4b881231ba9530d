using System;
using System.Collections;
using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// A main menu button: a tap selects its gameboard, readies that board's interstitial and sends
    /// its state event.
    /// </summary>
    public class MainMenuButton : Tap, ICommunicant
    {
        [SerializeField]
        private int gameboard;                          // Board number, 0 for a button without a board
        [SerializeField, TypeDropdown(typeof(IStateEvent))]
        private string @event;                          // Event sent on a tap
        [SerializeField]
        private MainMenuAnimation menuAnimation;        // Optional animation showing the board's status
        private IEventDispatcher eventDispatcher;

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        /// <summary>
        /// Waits a frame, so the animation's own Start has scheduled its frames; ChangeAnimation
        /// replaces that schedule with one showing the board's status.
        /// </summary>
        protected IEnumerator Start()
        {
            yield return null;
            if (menuAnimation != null)
            {
                menuAnimation.ChangeAnimation(Dependencies.Get<GameboardStatusManager>().IsCompleted(gameboard - 1));
            }
        }

        protected override void OnTap()
        {
            base.OnTap();

            if (gameboard > 0)
            {
                GameboardStatus.currentGameboard = gameboard - 1;
                PlayerPrefs.SetInt("selectedLvl", gameboard);

                // Board n's interstitial goes in slot n + 16, where the back key and the
                // completion show it.
                GetAdsData adsData = Dependencies.Get<GetAdsData>();
                string interstitialName = "AD" + gameboard + "B";
                if (adsData.CheckIfAdExistByString(interstitialName))
                {
                    Dependencies.Get<AdMobScript>().InterstitialCreator(gameboard + 16, adsData.GetAdCodeByString(interstitialName));
                }
            }

            Type eventType = Type.GetType(@event);
            eventDispatcher.Invoke(eventType, Activator.CreateInstance(eventType));
        }
    }
}
