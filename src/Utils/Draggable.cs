using UnityEngine;

namespace Utils {
    /// <summary>
    /// A Tap that is dragged from its press until its release, following the pointer.
    /// </summary>
    public class Draggable : Tap {
        /// <summary>
        /// The part of the way to the pointer covered each frame.
        /// </summary>
        [Range(0f, 1f)] [SerializeField] private float speed = 0.5f;

        private static int draggedCount;

        public float Speed { get { return speed; } }

        /// <summary>
        /// When false, the draggable is not picked up while another one is being dragged.
        /// </summary>
        public bool CanDragMultiple { get; set; } = true;

        public bool IsDragging { get; private set; }

        protected override void Update() {
            base.Update();

            if (IsDragging) {
                Vector3 pointer = TapUtils.GetWorldTapPosition();
                pointer.z = transform.position.z;
                transform.position = Vector3.Lerp(transform.position, pointer, speed);
            }
        }

        protected override void OnTap() {
            base.OnTap();

            if (!IsDragging && (CanDragMultiple || draggedCount == 0)) {
                IsDragging = true;
                draggedCount++;
            }
        }

        protected override void OnTapReleased() {
            base.OnTapReleased();
            Drop();
        }

        /// <summary>
        /// A disabled draggable, such as a locked jigsaw piece, is no longer held.
        /// </summary>
        protected void OnDisable() {
            Drop();
        }

        private void Drop() {
            if (IsDragging) {
                IsDragging = false;
                draggedCount--;
            }
        }
    }
}
