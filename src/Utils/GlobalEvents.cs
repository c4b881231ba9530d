/*
 * Wraps one static EventDispatcher shared by the whole game, with each method passing straight to
 * it. T is inferred from the argument, so an event is matched by the static type it is invoked
 * with.
 */
using System;

namespace Utils
{
	/// <summary>
	/// The game-wide dispatcher.
	/// </summary>
	public static class GlobalEvents
	{
		private static readonly EventDispatcher dispatcher = new EventDispatcher();

		public static void AddListener<T>(Action<T> handler) where T : IEvent
		{
			dispatcher.AddListener(handler);
		}

		public static void RemoveListener<T>(Action<T> handler) where T : IEvent
		{
			dispatcher.RemoveListener(handler);
		}

		public static void Invoke<T>(T evt) where T : IEvent
		{
			dispatcher.Invoke(evt);
		}
	}
}
