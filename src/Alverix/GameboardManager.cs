using UnityEngine;
using Utils;

namespace Alverix
{
    public class GameboardManager : Tap
    {
        [SerializeField]
        private int tapsRequired;           // Amount of taps needed
        [SerializeField]
        private int roundsRequired;         // Amount of rounds needed
        [SerializeField]
        private string[] idleAnimations;    // Idle animations
        [SerializeField]
        private string[] actionAnimations;  // Action animations
        [SerializeField]
        private AnimationController controller;     // Controller to play for tap

        private int taps;       // Amount of taps done overall
        private int rounds;     // Amount of rounds done


        /// <summary>
        /// Activate when tapped.
        /// </summary>
        protected override void OnTap()
        {
            base.OnTap();
            HandleTap();
        }

        /// <summary>
        /// Number of taps and -rounds.
        /// </summary>
        void HandleTap()
        {
            // Taps after the last round are ignored.
            if(rounds != roundsRequired)
            {
                taps++;
                // Exact match, so a tapsRequired of 0 or below never completes a round.
                if(taps == tapsRequired)
                {
                    taps -= taps;
                    // rounds indexes actionAnimations, so it needs roundsRequired entries.
                    controller.Play(actionAnimations[rounds]);
                    rounds++;
                }
            }
        }
    }
}
