/*
 * At animation start, dispatches an AnimationStartEvent carrying the serialized string, so
 * listeners can react to a particular animation beginning.
 */
using UnityEngine;

namespace Utils
{
	public class SendEventOnStart : AnimationComponent
	{
		[SerializeField] private string @event;

		public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
			eventDispatcher.Invoke(new AnimationStartEvent(this.@event));
		}
	}

	/// <summary>
	/// Key is set only in the constructor.
	/// </summary>
	public class AnimationStartEvent : IEvent
	{
		public string Key { get; private set; }

		public AnimationStartEvent(string key) {
			this.Key = key;
		}
	}
}
