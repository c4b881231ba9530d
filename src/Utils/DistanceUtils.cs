/*
 * Gives the squared distance between two points, which callers compare against a squared threshold
 * without taking a root.
 */
using UnityEngine;

namespace Utils
{
	public static class DistanceUtils
	{
		public static float GetDistance2(Vector3 from, Vector3 to)
		{
			return (to - from).sqrMagnitude;
		}
	}
}
