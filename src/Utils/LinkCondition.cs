/*
 * Base for link conditions: subclasses report IsValid, and Create and Destroy are optional hooks
 * that do nothing by default.
 */
using UnityEngine;

namespace Utils
{
	public abstract class LinkCondition : ScriptableObject
	{
		public abstract bool IsValid { get; }

		public virtual void Create()
		{
			// Empty
		}

		public virtual void Destroy()
		{
			// Empty
		}
	}
}
