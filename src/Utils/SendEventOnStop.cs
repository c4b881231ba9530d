/*
 * When the animation stops, dispatches an AnimationStopEvent carrying the serialized string;
 * AnimationEntry.OnEnd reaches this through OnStop.
 */
using UnityEngine;

namespace Utils
{
	public class SendEventOnStop : AnimationComponent
	{
		[SerializeField] private string @event;
		
		public override void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher) {
			eventDispatcher.Invoke(new AnimationStopEvent(this.@event));
		}
	}
	
	/// <summary>
	/// Key is fixed at construction.
	/// </summary>
	public class AnimationStopEvent : IEvent
	{
		public string Key { get; private set; }

		public AnimationStopEvent(string key) {
			this.Key = key;
		}
	}
}
