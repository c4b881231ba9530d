using UnityEngine;
using Utils;

namespace Alverix
{
    public class CrabDistanceSwipe : DistanceSwipe
    {
        /// <summary>
        /// Complete a swipe, so new swipe can start.
        /// </summary>
        protected override void OnSwipeComplete()
        {
            // Clearing the start position lets the next touch begin a new swipe instead of
            // extending the last one.
            startPosition = null;
        }
    }
}
