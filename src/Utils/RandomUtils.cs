using System;

using UnityEngine;

namespace Utils
{
	public static class RandomUtils
	{
		private static readonly System.Random shared = new System.Random();

		/// <summary>
		/// Returns a value in [min, max); max must be greater than min, otherwise the modulo
		/// divides by zero or gives values out of range.
		/// </summary>
		public static long RandomLong(long min, long max, System.Random random = null)
		{
			if(random == null)
			{
				// One source serves every call without its own, so calls within the same frame
				// still differ.
				random = shared;
			}

			byte[] buf = new byte[8];
			random.NextBytes(buf);
			long longRand = BitConverter.ToInt64(buf, 0);

			return (Math.Abs(longRand % (max - min)) + min);
		}
	}
}
