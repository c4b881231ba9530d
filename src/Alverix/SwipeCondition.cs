using UnityEngine;
using Utils;

namespace Alverix
{
    public class SwipeCondition : MultiConditionalSwipe
    {
        private int swipesDone;                 // Amount of swipes done
        [SerializeField]
        private int swipesToComplete;           // Amount of swipes to complete a round
        [SerializeField]
        private int roundsRequired;             // Amount of rounds required to complete
        [SerializeField]
        private AnimationController animationController;        // Controller to play animation on
        [SerializeField]
        private string[] idleAnimations;        // Animations to play per Round
        [SerializeField]
        private string[] actionAnimations;      // Animations to play
        [SerializeField]
        private Draggable swipeDragItem;        // Draggable item to drag while swiping (defaults to nothing)
        /// <summary>
        /// Set once in Start, so assigning swipeDragItem later has no effect.
        /// </summary>
        private bool needDragItem;              // Booling to determine draggable item yes or no
        private int rounds;                     // Rounds completed

        void Start()
        {
            if(swipeDragItem != null)
            {
                needDragItem = true;
            }
        }

        /// <summary>
        /// Increase swipes done and Handle.
        /// </summary>
        protected override void OnSwipe()
        {
            base.OnSwipe();
            if (needDragItem)
            {
                // With a drag item, only swipes made while it is held count.
                if (swipeDragItem.IsDragging)
                {
                    swipesDone++;

                }
            }
            else if(!needDragItem)
            {
                swipesDone++;
            }
            HandleSwipes();
        }

        /// <summary>
        /// Handle swiping and animations.
        /// </summary>
        void HandleSwipes()
        {
            // No more swipes count once the required rounds are done.
            if (rounds != roundsRequired && swipesDone >= swipesToComplete)
            {
                // Resets to zero, so extra swipes beyond swipesToComplete do not carry into the
                // next round.
                swipesDone -= swipesDone;
                // rounds indexes actionAnimations, so it needs roundsRequired entries.
                animationController.Play(actionAnimations[rounds]);
                rounds++;
            }
        }
    }
}
