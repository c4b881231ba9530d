using System;

using UnityEngine;

namespace Utils
{
	public static class RandomUtils
	{
		/// <summary>
		/// Returns a value in [min, max); max must be greater than min, otherwise the modulo
		/// divides by zero or gives values out of range.
		/// </summary>
		public static long RandomLong(long min, long max, System.Random random = null)
		{
			if(random == null)
			{
				// The seed is the rendered frame count, so calls without a random source within
				// the same frame return the same value.
				random = new System.Random(Time.renderedFrameCount);
			}

			byte[] buf = new byte[8];
			random.NextBytes(buf);
			long longRand = BitConverter.ToInt64(buf, 0);

			return (Math.Abs(longRand % (max - min)) + min);
		}
	}
}
