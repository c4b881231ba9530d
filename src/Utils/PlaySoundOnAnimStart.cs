/*
 * At animation start, plays its AudioAsset once after delay seconds, using a coroutine on this
 * component and the AudioManager fetched in Awake.
 */
using System.Collections;
using UnityEngine;

namespace Utils
{

    public class PlaySoundOnAnimStart : AnimationComponent {

        [SerializeField] private AudioAsset asset;
        [SerializeField] private float delay;

        private AudioManager audioManager;

        private void Awake() {
            this.audioManager = Dependencies.Get<AudioManager>();
        }

        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
            // Each start launches its own coroutine, so quick restarts queue overlapping plays;
            // deactivating the GameObject cancels any that are still pending.
            this.StartCoroutine(this.PlayMySound());
        }

        private IEnumerator PlayMySound() {
            // WaitForSeconds uses scaled time, so a time scale of 0 holds the sound back
            // indefinitely.
            yield return new WaitForSeconds(this.delay);
            this.audioManager.Play(this.asset, false);
        }
    }
}
