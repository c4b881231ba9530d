using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Allows for easy retrieval of ScriptableObjects.
	/// Benefit? No need for references to ScriptableObjects,
	/// simply pass the type that you would like to receive:
	/// MyResourceType resources = Utils.Resources.Retrieve&lt;MyResourceType>();
	/// </summary>
	public abstract class ScriptableObjectManager<T> : ScriptableObject where T : ScriptableObjectManager<T>
	{
		private static T instance;


		protected ScriptableObjectManager() { }


		protected static T Instance
		{
			get
			{
				if(instance == null)
				{
					instance = Load();
				}

				return instance;
			}
		}


		private static T Load()
		{
			// The Resources path is the type's short name; for example, Utils.Foo loads "Foo".
			string[] path = typeof(T).ToString().Split(new char[] { '.' });
			string fileName = path[path.Length - 1];

			T result = UnityEngine.Resources.Load(fileName, typeof(T)) as T;

			if(result == null)
			{
				// As a fallback, takes the first already loaded instance of T, and throws when
				// there is none.
				T[] results = UnityEngine.Resources.FindObjectsOfTypeAll<T>();

				if(results.Length == 0)
				{
					throw new System.Exception("Unable to find a resource of type: " + typeof(T));
				}

				result = results[0];
			}

			return result;
		}
	}
}
