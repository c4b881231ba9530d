using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// Spot that checks if key is dragged away.
    /// </summary>
    public class SpotChecker : MonoBehaviour
    {
        /// <summary>
        /// The distance is compared as a float, so with a value of 2 the event fires once the spot
        /// is more than 2 world units from its start.
        /// </summary>
        [SerializeField]
        private int rangeTillRemoved;       // Distance till spot counts as gone
        [SerializeField]
        private Draggable myDraggable;      // My draggable
        private Vector3 oldPosition;        // Position where i started


        /// <summary>
        /// Save oldPosition.
        /// </summary>
        private void Start()
        {
            oldPosition = transform.position;
        }

        /// <summary>
        /// Check if we passed distance when dragging. If so then invoke event.
        /// </summary>
        private void Update()
        {
            // Distance is checked only while dragging, so a spot left outside the range stops
            // reporting once it is released.
            if (myDraggable.IsDragging)
            {
                if(Vector3.Distance(oldPosition, transform.position) > rangeTillRemoved)
                {
                    // Fires on every frame while the drag stays beyond the range, so subscribers
                    // must tolerate repeated calls for the same spot.
                    if (onSpotChecked != null)
                        onSpotChecked(this);
                }
            }
        }

        // Delegate to grab when gone
        public delegate void OnSpotChecked(SpotChecker value);
        public event OnSpotChecked onSpotChecked;
    }
}
