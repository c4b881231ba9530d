/*
 * Keeps one list per event type that holds both typed and parameterless handlers. Each handler is
 * stored with a wrapper that takes the event as an object. Invoke<T> keys on the static T, so a
 * handler added for a base type hears only events invoked as that type, not its subclasses.
 */
using System;
using System.Collections.Generic;

namespace Utils
{
	public interface IEventDispatcher
	{
		void AddListener<T>(Action<T> handler) where T : IEvent;
		void RemoveListener<T>(Action<T> handler) where T : IEvent;
		void AddListener(Type type, Action handler);
		void RemoveListener(Type type, Action handler);
		void Invoke<T>(T evt) where T : IEvent;
		void Invoke(Type type, object evt);
	}

	/// <summary>
	/// Calls the handlers added for exactly the event's type, in the order they were added.
	/// </summary>
	public class EventDispatcher : IEventDispatcher
	{
		private readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<object>>>> listeners =
			new Dictionary<Type, List<KeyValuePair<Delegate, Action<object>>>>();

		public void AddListener<T>(Action<T> handler) where T : IEvent
		{
			// The caller's handler is stored as the key, so RemoveListener can find it. The
			// wrapping lambda is a new delegate on each call and could not be matched.
			this.Add(typeof(T), handler, evt => handler((T)evt));
		}

		public void RemoveListener<T>(Action<T> handler) where T : IEvent
		{
			this.Remove(typeof(T), handler);
		}

		public void AddListener(Type type, Action handler)
		{
			// The wrapper ignores the event object, so a handler added by Type runs even when
			// Invoke(Type, object) passes an instance it never sees.
			this.Add(type, handler, evt => handler());
		}

		public void RemoveListener(Type type, Action handler)
		{
			this.Remove(type, handler);
		}

		public void Invoke<T>(T evt) where T : IEvent
		{
			this.Invoke(typeof(T), evt);
		}

		/// <summary>
		/// Handlers added or removed while the event is sent take effect from the next one.
		/// </summary>
		public void Invoke(Type type, object evt)
		{
			List<KeyValuePair<Delegate, Action<object>>> list;
			if(this.listeners.TryGetValue(type, out list))
			{
				foreach(var listener in list.ToArray())
				{
					listener.Value(evt);
				}
			}
		}

		private void Add(Type type, Delegate handler, Action<object> call)
		{
			List<KeyValuePair<Delegate, Action<object>>> list;
			if(!this.listeners.TryGetValue(type, out list))
			{
				list = new List<KeyValuePair<Delegate, Action<object>>>();
				this.listeners.Add(type, list);
			}

			list.Add(new KeyValuePair<Delegate, Action<object>>(handler, call));
		}

		private void Remove(Type type, Delegate handler)
		{
			List<KeyValuePair<Delegate, Action<object>>> list;
			if(this.listeners.TryGetValue(type, out list))
			{
				// Delegate equality compares target and method, so passing the same method again
				// matches. Only the first match is removed, so a handler added twice needs two
				// removals. An unknown type or handler is ignored.
				int index = list.FindIndex(listener => listener.Key.Equals(handler));
				if(index >= 0)
				{
					list.RemoveAt(index);
				}
			}
		}
	}
}
