using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// Class that handles the swiping gameboard.
    /// </summary>
    public class SwipeConditionWhale : MonoBehaviour
    {
        [SerializeField]
        private LocalEvents localEvent;         // Local events, specified on intro completed
        [SerializeField]
        private AnimationController animationController;    // Animation controller to play animations
        [SerializeField]
        private List<DirtSpot> dirtSpots;       // List of dirtspots to remove
        [SerializeField]
        private SlotsChanger slotChanger;       // Where to set attachments
        [SerializeField]
        private string completeAnimation;       // Animation to play when game is completed
        [SerializeField]
        private int delay;                      // Delay before complete animation plays
        [SerializeField]
        private GameObject sponge;                  // Not draggable sponge
        [SerializeField]
        private GameObject draggableSponge;         // Draggable sponge

        /// <summary>
        /// Event for dirtSpot to subscribe.
        /// </summary>
        private void Start()
        {
            // Subscribed in Start before the spots are active, so every spot has a listener when
            // it first becomes swipeable.
            foreach (var dirtSpot in dirtSpots)
            {
                dirtSpot.onRemoveDirt += RemoveDirt;
            }
        }

        /// <summary>
        /// Listen for the intro to complete to activate the gameboard.
        /// </summary>
        protected void OnEnable()
        {
            localEvent.AddListener<AnimationStopEvent>(AnimationStopEvents);
        }

        protected void OnDisable()
        {
            localEvent.RemoveListener<AnimationStopEvent>(AnimationStopEvents);
        }

        void AnimationStopEvents(AnimationStopEvent evt)
        {
            switch (evt.Key)
            {
                // Only the intro finishing starts the board; other animation stops are ignored.
                case "IntroCompleted":
                    InitGameboard();
                    break;
            }
        }

        /// <summary>
        /// Activate gameboard: activate dirtspots.
        /// </summary>
        private void InitGameboard()
        {
            foreach(var dirtSpot in dirtSpots)
            {
                dirtSpot.gameObject.SetActive(true);
            }
            // The static sponge is swapped for the draggable one, so there is only one visible
            // sponge at a time.
            sponge.SetActive(false);
            draggableSponge.SetActive(true);
        }

        /// <summary>
        /// Set attachment of specified strings and destroy dirtspot.
        /// </summary>
        /// <param name="dirtSpot"></param>
        private void RemoveDirt(DirtSpot dirtSpot)
        {
            // The slot is changed before the spot is hidden and removed, so the whale shows the
            // clean attachment in the same frame.
            slotChanger.ActivateSlot(dirtSpot.SpineSlot, dirtSpot.SpineAttachment, dirtSpot);
            dirtSpot.gameObject.SetActive(false);
            // A spot reporting again after removal would not shrink the list, but with the list
            // already empty it would schedule completion again.
            dirtSpots.Remove(dirtSpot);
            if(dirtSpots.Count <= 0)
            {
                // delay is an int, so it gives whole seconds only.
                Invoke("GameCompleted", delay);
            }
        }

        /// <summary>
        /// Play complete animation.
        /// </summary>
        private void GameCompleted()
        {
            animationController.Play(completeAnimation);
        }
    }
}
