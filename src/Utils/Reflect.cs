/*
 * Finds concrete types in the assembly that holds Reflect. Interfaces, abstract types and the
 * requested type itself are skipped. A type matches when it is assignable to the requested type;
 * with checkInterfaces, it also matches when any interface it implements is. The string form
 * returns full names in a materialized list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Utils
{
	public static class Reflect
	{
		public static IEnumerable<Type> AllTypesFrom<T>(bool checkInterfaces = false)
		{
			return AllTypesFrom(typeof(T), checkInterfaces);
		}

		public static IEnumerable<Type> AllTypesFrom(Type type, bool checkInterfaces = false)
		{
			Assembly assembly = Assembly.GetAssembly(typeof(Reflect));

			// Where is lazy, so each enumeration of the result scans the assembly again.
			return assembly.GetTypes().Where(t =>
			{
				if(t.IsInterface || t.IsAbstract || t == type)
				{
					return false;
				}

				if(checkInterfaces)
				{
					foreach(Type inter in t.GetInterfaces())
					{
						if(type.IsAssignableFrom(inter))
						{
							return true;
						}
					}
				}

				return type.IsAssignableFrom(t);
			});
		}

		public static IEnumerable<string> AllTypeStringsFrom<T>(bool checkInterfaces = false)
		{
			return AllTypeStringsFrom(typeof(T), checkInterfaces);
		}

		public static IEnumerable<string> AllTypeStringsFrom(Type type, bool checkInterfaces = false)
		{
			IEnumerable<Type> types = AllTypesFrom(type, false);
			List<string> list = new List<string>();

			foreach(Type t in types)
			{
				list.Add(t.FullName);
			}

			return list;
		}
	}
}
