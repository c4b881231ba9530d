using System;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// The dispatcher of one animated object: its AnimationController sends the animation events
	/// of its entries through it.
	/// </summary>
	public class LocalEvents : MonoBehaviour, IEventDispatcher
	{
		private readonly EventDispatcher dispatcher = new EventDispatcher();

		public void AddListener<T>(Action<T> handler) where T : IEvent
		{
			this.dispatcher.AddListener(handler);
		}

		public void RemoveListener<T>(Action<T> handler) where T : IEvent
		{
			this.dispatcher.RemoveListener(handler);
		}

		public void AddListener(Type type, Action handler)
		{
			this.dispatcher.AddListener(type, handler);
		}

		public void RemoveListener(Type type, Action handler)
		{
			this.dispatcher.RemoveListener(type, handler);
		}

		public void Invoke<T>(T evt) where T : IEvent
		{
			this.dispatcher.Invoke(evt);
		}

		public void Invoke(Type type, object evt)
		{
			this.dispatcher.Invoke(type, evt);
		}
	}
}
