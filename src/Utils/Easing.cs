using UnityEngine;

namespace Utils
{
	public static class Easing
	{
		/// <summary>
		/// t is clamped to 0..1, so 1 and beyond give exactly to.
		/// </summary>
		public static float Linear(float from, float to, float t)
		{
			t = Mathf.Clamp01(t);
			return (1f - t) * from + t * to;
		}
	}
}
