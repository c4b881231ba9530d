using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// Send screenname and start and stop actions.
    /// </summary>
    public class AnalyticComponent : MonoBehaviour
    {
        [SerializeField]
        private string screenName;              // My screenname
        [SerializeField]
        private Gameboard gameBoard;            // Optional gameboard reference
        private GoogleAnalytics googleAnalytics;        // Loaded google analytics reference
        private GameboardStatusManager gameboardStatus; // Loaded gameboardstatus reference
        

        bool finished;                                 // Contain value to not loop

        public string ScreenName { get { return screenName; } }

        protected void Awake()
        {
            // Disabled when tracking is off, so OnEnable sends nothing.
            if (!GlobalAppInfoData.IsTracking)
            {
                enabled = false;
            }
            else
            {
                enabled = true;
            }
        }


        /// <summary>
        /// On Enable (since we are disabling using SetActive)  send AppView and Start event.
        /// </summary>
        public void OnEnable()
        {
            // Looked up on every enable, since the board is shown and hidden with SetActive.
            googleAnalytics = Dependencies.Get<GoogleAnalytics>();
            gameboardStatus = Dependencies.Get<GameboardStatusManager>();

            // Only a warning; the calls below still use the references.
            if(googleAnalytics == null || gameboardStatus == null)
            {
                Debug.LogWarning("[Analytic Component] GoogleAnalytics and/or GameboardStatusManager not found!");
            }

            if (gameBoard != null)                // If we have a gameboard set also send event about that
            {
                int id = gameBoard.ID;
                EventHitBuilder hit = new EventHitBuilder();
                hit.SetEventCategory(screenName);

                // The board id is 1-based but status is 0-based, so board 1 checks status 0.
                hit.SetEventAction(gameboardStatus.IsCompleted(id - 1) ? "Start after finish" : "Start");
                googleAnalytics.LogEvent(hit);
            }

            AppViewHitBuilder builder = new AppViewHitBuilder();
            builder.SetScreenName(screenName);
            googleAnalytics.LogScreen(builder);
        }


        /// <summary>
        /// Send when gameboard is closed.
        /// </summary>
        public void OnStoppedBoard()
        {
            if (gameBoard != null)                // If we have a gameboard set also send event about that
            {
                int id = gameBoard.ID;
                EventHitBuilder hit = new EventHitBuilder();
                hit.SetEventCategory(screenName);

                // Same 0-based lookup as on start, so a completed board reports "Finish".
                Debug.Log(gameboardStatus.IsCompleted(id - 1) ? "Finish" : "Stop");
                hit.SetEventAction(gameboardStatus.IsCompleted(id - 1) ? "Finish" : "Stop");
                googleAnalytics.LogEvent(hit);

            }
        }
    }
}
