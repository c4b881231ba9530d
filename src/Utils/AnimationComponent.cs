using UnityEngine;

namespace Utils
{
	/// <summary>
	/// A behaviour on an AnimationEntry's GameObject that reacts when that animation starts, stops
	/// or completes. Each does nothing by default.
	/// </summary>
	public abstract class AnimationComponent : MonoBehaviour
	{
		public virtual void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
		}

		public virtual void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher) {
		}

		public virtual void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher) {
		}
	}
}
