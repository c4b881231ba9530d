using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// A game of rounds played by tapping elements: each element reports its id to HandleTapElement.
    /// </summary>
    public abstract class OrderedTapGame : MonoBehaviour
    {
        [SerializeField]
        protected AnimationController controller;       // Controller to play on
        [SerializeField]
        protected string[] actionAnimations;            // Animation per round
        [SerializeField]
        protected int roundsRequired;                   // Rounds needed to complete
        [SerializeField]
        protected SlotsChanger slotChanger;             // Where to set attachments
        [SerializeField]
        protected float completeDelay;                  // Delay before the complete animation
        [SerializeField]
        protected string completeAnimation;             // Animation to play when completed
        [SerializeField]
        protected string playOnFail;                    // Animation to play after a pick
        protected int roundCounter;                     // Rounds done

        public abstract void EnableTapElements(bool value);

        public abstract void HandleTapElement(int id);
    }
}
