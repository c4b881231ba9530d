/*
 * Base class for a DebugMenu page: an optional OnCreate hook and a required Draw into the given
 * Rect.
 */
using UnityEngine;

namespace Utils
{
	public abstract class DebugMenuComponent : MonoBehaviour
	{
		public virtual void OnCreate()
		{
		}

		public abstract void Draw(Rect context);
	}
}
