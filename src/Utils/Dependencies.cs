using System;
using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// Keeps one instance of each dependency, made on the first Get.
	/// </summary>
	public static class Dependencies
	{
		private static readonly Dictionary<Type, IDependency> instances = new Dictionary<Type, IDependency>();

		public static T Get<T>() where T : IDependency, new()
		{
			IDependency instance;
			if(!instances.TryGetValue(typeof(T), out instance))
			{
				instance = new T();
				instances.Add(typeof(T), instance);
			}

			return (T)instance;
		}

		/// <summary>
		/// Disposes every dependency made so far and forgets them, so the next Get makes a new one.
		/// </summary>
		public static void DisposeAll()
		{
			foreach(IDependency instance in new List<IDependency>(instances.Values))
			{
				instance.Dispose();
			}

			instances.Clear();
		}
	}
}
