/*
 * PropertyAttribute that stores a base Type, fixed at construction and readable through BaseType.
 */
using System;
using UnityEngine;

namespace Utils
{
	public class TypeDropdownAttribute : PropertyAttribute
	{
		public Type BaseType { get; private set; }

		public TypeDropdownAttribute(Type baseType) {
			this.BaseType = baseType;
		}
	}
}
