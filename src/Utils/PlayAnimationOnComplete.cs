/*
 * On completion, plays the key on the same controller that just finished, so entries can chain
 * into one another or loop.
 */
using UnityEngine;

namespace Utils
{
    public class PlayAnimationOnComplete : AnimationComponent
    {
        [SerializeField, AnimationKey] private string key;
        
        public override void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher) {
            animationController.Play(this.key);
        }
    }
}
