/*
 * Link condition that turns valid once the dispatcher delivers the event type named by the
 * serialized string. Type.GetType resolves that name when registering and when removing.
 * RegisterEventDispatcher has to run before Destroy, because Destroy uses the stored dispatcher.
 * Create resets the flag, so the condition waits for a fresh event each time.
 */
using System;

using UnityEngine;

namespace Utils
{
	public class EventReceivedCondition : LinkCondition, ICommunicant
	{
		[TypeDropdown(typeof(IStateEvent))]
		[SerializeField]
		private string @event;

		private IEventDispatcher eventDispatcher;
		private bool isValid;


		public override bool IsValid
		{
			get { return isValid; }
		}


		public override void Create()
		{
			isValid = false;
		}

		public override void Destroy()
		{
			eventDispatcher.RemoveListener(Type.GetType(@event), OnEventReceived);
		}

		public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
		{
			this.eventDispatcher = eventDispatcher;
			this.eventDispatcher.AddListener(Type.GetType(@event), OnEventReceived);
		}

		private void OnEventReceived()
		{
			isValid = true;
		}
	}
}
