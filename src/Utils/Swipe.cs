using UnityEngine;

namespace Utils {
    /// <summary>
    /// Follows strokes over the tap area: a stroke begins when the held pointer is inside the area,
    /// wherever the press began, and ends when the pointer is lifted or leaves the area.
    /// </summary>
    public abstract class Swipe : Tap {
        /// <summary>
        /// How far, in the units of the tap position, a stroke travels to count as a swipe.
        /// </summary>
        [SerializeField] protected float swipeDistance = 1f;

        private bool swiped;
        private bool stroking;
        private Vector2 strokeStart;
        private float strokeStartTime;

        protected override void Update() {
            base.Update();

            Vector2 position = convertToWorldPoint ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition();
            if (TapUtils.IsHeld() && TapUtils.Contains(tapArea.bounds, position)) {
                if (!stroking) {
                    stroking = true;
                    OnStrokeBegin(position);
                }
                OnStrokeMove(position);
            } else {
                stroking = false;
            }
        }

        protected virtual void OnStrokeBegin(Vector2 position) {
            strokeStart = position;
            strokeStartTime = Time.time;
            swiped = false;
        }

        /// <summary>
        /// Where the distance of a swipe is measured from: by default where the stroke began.
        /// </summary>
        protected virtual Vector2 SwipeOrigin {
            get { return strokeStart; }
        }

        /// <summary>
        /// Reports the stroke once, when it has travelled swipeDistance from the origin.
        /// </summary>
        private void OnStrokeMove(Vector2 position) {
            if (!swiped && Vector2.Distance(SwipeOrigin, position) >= swipeDistance) {
                swiped = true;
                OnStrokeSwiped(position - SwipeOrigin, Time.time - strokeStartTime);
            }
        }

        protected virtual void OnStrokeSwiped(Vector2 delta, float duration) {
        }
    }

    /// <summary>
    /// Reports each stroke across its area once.
    /// </summary>
    public abstract class AreaSwipe : Swipe {
        protected override void OnStrokeSwiped(Vector2 delta, float duration) {
            OnAreaSwipe(delta);
        }

        protected abstract void OnAreaSwipe(Vector2 delta);
    }

    /// <summary>
    /// Reports a swipe, once per stroke, when the pointer has travelled swipeDistance from
    /// startPosition. The start is kept until a subclass clears it, so until then each new stroke
    /// is measured from where the first one began.
    /// </summary>
    public abstract class DistanceSwipe : Swipe {
        protected Vector2? startPosition;

        protected override void OnStrokeBegin(Vector2 position) {
            base.OnStrokeBegin(position);
            if (startPosition == null) {
                startPosition = position;
            }
        }

        protected override Vector2 SwipeOrigin {
            get { return startPosition.Value; }
        }

        protected override void OnStrokeSwiped(Vector2 delta, float duration) {
            OnSwipeComplete();
        }

        protected virtual void OnSwipeComplete() {
        }
    }

    /// <summary>
    /// Reports a swipe for each stroke that travels swipeDistance within maximumDuration seconds.
    /// </summary>
    public abstract class MultiConditionalSwipe : Swipe {
        [SerializeField] private float maximumDuration = 1f;

        protected override void OnStrokeSwiped(Vector2 delta, float duration) {
            if (duration <= maximumDuration) {
                OnSwipe();
            }
        }

        protected virtual void OnSwipe() {
            PlaySound();
        }
    }
}
