/*
 * When the animation completes, sets the enabled flag of an optional behaviour and an optional 2D
 * collider to enabledBool. Either target left null is skipped.
 */
using UnityEngine;

namespace Utils
{
	public class EnableOnComplete : AnimationComponent
	{
		[SerializeField] private MonoBehaviour objectToActivate;
		[SerializeField] private Collider2D colliderToActivate;
		/// <summary>
		/// Defaults to true; clearing it turns the targets off instead.
		/// </summary>
		[SerializeField] private bool enabledBool = true;

		public override void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher)
		{
			if(objectToActivate != null) {
				objectToActivate.enabled = enabledBool;
			}

			if(colliderToActivate != null) {
				colliderToActivate.enabled = enabledBool;
			}
		}
	}
}
