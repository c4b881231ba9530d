using System;

using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Use this attribute to identify weak (non-serializable) references.
	/// </summary>
	public class WeakResourceAttribute : PropertyAttribute
	{
		/// <summary>
		/// Creates a new <see cref="WeakResourceAttribute"/>.
		/// </summary>
		/// <param name="baseType">The base class to store the weak references of.</param>
		public WeakResourceAttribute(Type baseType)
		{
			BaseType = baseType;
		}

		public Type BaseType { get; private set; }
	}
}
