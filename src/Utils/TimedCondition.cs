/*
 * Link condition that turns valid a fixed delay after Create. A ScriptableObject cannot run
 * coroutines, so it borrows the shared CoroutineRunner. Each Create call resets the flag and
 * starts another timer.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class TimedCondition : LinkCondition
	{
		[SerializeField]
		private float delay;

		private bool isValid;


		public override bool IsValid
		{
			get { return isValid; }
		}


		public override void Create()
		{
			isValid = false;
			Dependencies.Get<CoroutineRunner>().StartCoroutine(Delay(delay));
		}


		private IEnumerator Delay(float delay)
		{
			yield return new WaitForSeconds(delay);
			isValid = true;
		}
	}
}
