using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// Swiping dirtspot that will get cleaned up by a swipe.
    /// </summary>
    public class DirtSpot : AreaSwipe
    {
        [SerializeField]
        private string spineSlot;           // The slot to change attachment on
        [SerializeField]
        private string spineAttachment;     // The attachment to set
        [SerializeField]
        private int swipesRequired;         // Swipes required to clean
        [SerializeField]
        private Draggable draggable;        // Draggable, if this must be done
        private int currentSwipeCount;      // Swipes done

        /// <summary>
        /// Events for communication.
        /// </summary>
        public delegate void OnDirtSpotSwiped(DirtSpot value);
        public event OnDirtSpotSwiped onRemoveDirt;


        // Getter for spineslot
        public string SpineSlot
        {
            get
            {
                return spineSlot;
            }
        }

        // Getter for spineattachment
        public string SpineAttachment
        {
            get
            {
                return spineAttachment;
            }
        }

        /// <summary>
        /// On swipe in my area. Activate event in parent.
        /// </summary>
        /// <param name="delta"></param>
        protected override void OnAreaSwipe(Vector2 delta)
        {
            if (draggable != null)
            {
                if (draggable.IsDragging)
                {
                    // The event fires on the swipe that reaches swipesRequired; with 3 required it
                    // fires on the third.
                    if (currentSwipeCount >= swipesRequired - 1 && onRemoveDirt != null)
                    {
                        // Fires with no count reset, so further swipes fire it again while the
                        // spot stays active.
                        onRemoveDirt(this);
                        PlaySound();
                        Debug.Log("swiped!" + currentSwipeCount);
                    }
                    else
                    {
                        currentSwipeCount++;
                    }
                }
            }
            else
            {
                // Without a draggable, any swipe counts.
                if (currentSwipeCount >= swipesRequired - 1 && onRemoveDirt != null)
                {
                    onRemoveDirt(this);
                    PlaySound();
                }
                else
                {
                    currentSwipeCount++;
                }
            }
        }
    }
}
