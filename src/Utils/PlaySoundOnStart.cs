/*
 * At animation start, plays the AudioAsset once without looping through the AudioManager that
 * Awake fetched from Dependencies. Every start triggers a new play.
 */
using UnityEngine;

namespace Utils {
    public class PlaySoundOnStart : AnimationComponent {
        [SerializeField] private AudioAsset asset;

        private AudioManager audioManager;

        private void Awake() {
            this.audioManager = Dependencies.Get<AudioManager>();
        }

        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
            this.audioManager.Play(this.asset, false);
        }
    }
}
