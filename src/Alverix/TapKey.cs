using UnityEngine;

namespace Alverix
{
    /// <summary>
    /// Tappable key that has its own movement.
    /// </summary>
    public class TapKey : Utils.Tap
    {
        [SerializeField]
        private float moveY;        // Y-height cap
        [SerializeField]
        private float moveSpeed;    // MoveSpeed cap
        private float standardY;    // The starting Y
        /// <summary>
        /// The sign flips whenever the key leaves the band of moveY around standardY.
        /// </summary>
        private int moveDirection;  // 1 is up, -1 is down


        /// <summary>
        /// Save StandardY and set MoveDirection.
        /// </summary>
        private void Start()
        {
            standardY = transform.position.y;
            moveDirection = 1;
        }

        /// <summary>
        /// Move according to speed and direction.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            // Check if it is moved enough
            if(transform.position.y > standardY + moveY || transform.position.y < standardY - moveY)
            {
                moveDirection *= -1;
            }

            // The step is per frame, not scaled by Time.deltaTime, so the speed depends on the
            // frame rate.
            transform.position += new Vector3(0, 1, 0) * moveDirection * moveSpeed;
        }


        /// <summary>
        /// On tap event.
        /// </summary>
        protected override void OnTap()
        {
            // The base tap behavior runs before subscribers are told, so they see the key after it
            // has handled the tap.
            base.OnTap();

            if (onKeyTapped != null)
                onKeyTapped(this);
        }

        // Delegate for tap
        public delegate void OnKeyTapped(TapKey value);
        public event OnKeyTapped onKeyTapped;
    }
}
