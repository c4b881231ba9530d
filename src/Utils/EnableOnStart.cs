/*
 * At animation start, sets the enabled flag of an optional behaviour and an optional 2D collider
 * to enabledBool. That flag is true by default, so clearing it disables the targets instead, and
 * null targets are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Utils
{
	public class EnableOnStart : AnimationComponent
	{
		[SerializeField] private MonoBehaviour objectToActivate;
		[SerializeField] private Collider2D colliderToActivate;
		[SerializeField] private bool enabledBool = true;    
		                                   		
		public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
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
