/*
 * Turns a press and a release inside a 2D collider's bounds into global TapEvent and
 * TapReleasedEvent messages, with optional sounds and animations. Update reads the pointer
 * position each frame, in world or UI coordinates, and uses the tapping flag to switch between
 * waiting for a press and waiting for a release. Subclasses can override OnTap and OnTapReleased;
 * InvokeTap fires both without any input.
 */
using UnityEngine;

namespace Utils {
    public class Tap : MonoBehaviour {
        [SerializeField] protected Collider2D tapArea = default;
        [SerializeField] protected AnimationController animationController = default;
        [SerializeField] protected string animationToPlay = default;
        [SerializeField] protected string playOnFail = default;
        private AudioManager audioManager;
        [SerializeField] protected AudioAsset tapSound = default, tapReleaseSound = default;
        private bool tapping;

        [SerializeField] protected bool convertToWorldPoint = true;

        public string AnimationToPlay { get { return animationToPlay; } }

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected void PlaySound()
        {
            if (tapSound != null)
            {
                audioManager.Play(tapSound, false);
            }
        }

        protected virtual void Update()
        {
            Vector2 tapPosition = convertToWorldPoint ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition();

            if (tapping) {
                if (TapUtils.OnTapReleased(tapArea.bounds, tapPosition)) {
                    tapping = false;
                    OnTapReleased();
                    if (tapReleaseSound != null)
                    {
                        audioManager.Play(tapReleaseSound, false);
                    }
                    // playOnFail plays after every detected release whenever it is non-empty.
                    if(playOnFail != string.Empty)
                    {
                        animationController.Play(playOnFail);
                    }
                }
            } else {
                if (TapUtils.OnTapPressed(tapArea.bounds, tapPosition)) {
                    tapping = true;
                    OnTap();
                    PlaySound();
                    if (animationToPlay != string.Empty) {
                        animationController.Play(AnimationToPlay);
                    }
                }
            }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, filling tapArea
        /// from a Collider2D on the same object.
        /// </summary>
        protected virtual void Reset() {
            tapArea = GetComponent<Collider2D>();
        }

        /// <summary>
        /// Skips sounds, animations and the tapping flag; only the two events fire, press first,
        /// then release.
        /// </summary>
        public void InvokeTap() {
            OnTap();
            OnTapReleased();
        }

        protected virtual void OnTap() {
            GlobalEvents.Invoke<TapEvent>(new TapEvent(this.gameObject));
        }

        protected virtual void OnTapReleased() {
            GlobalEvents.Invoke<TapReleasedEvent>(new TapReleasedEvent(this.gameObject));
        }
    }
}
