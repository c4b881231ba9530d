/*
 * At animation start, plays its key on the serialized controller and ignores the controller passed
 * in, so one object's animation can start another's.
 */
using UnityEngine;

namespace Utils
{
	public class PlayOtherAnimationOnStart : AnimationComponent
	{
		[SerializeField] private string key;
		[SerializeField] private AnimationController animationController;
		
		public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
			this.animationController.Play(this.key);
		}
	}
}
