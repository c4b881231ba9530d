/*
 * On completion, plays its key on the serialized controller and ignores the controller passed in,
 * so one animation can start another object's animation.
 */
using UnityEngine;

namespace Utils
{
	public class PlayOtherAnimationOnComplete : AnimationComponent
	{
		[SerializeField] private string key;
		[SerializeField] private AnimationController animationController;
        
		public override void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher) {
			this.animationController.Play(this.key);
		}
	}
}
