/*
 * Lets code that is not a MonoBehaviour start and stop coroutines. On first use it creates a
 * GameObject named CoroutineRunner with an empty helper component, then hands every call to that
 * helper.
 */
using System.Collections;
using UnityEngine;

namespace Utils
{
	public class CoroutineRunner : System.IDisposable, IDependency
	{
        // --- Fields
        private CoroutineRunnerHelper coroutineRunnerHelper;

        // --- Properties
        private CoroutineRunnerHelper CoroutineRunnerHelper {
			get {
				// Unity's overloaded == also treats a destroyed helper as null, so a call after
				// destruction builds a fresh object.
				if (this.coroutineRunnerHelper == null)
					this.coroutineRunnerHelper = new GameObject("CoroutineRunner").AddComponent<CoroutineRunnerHelper>();

				return this.coroutineRunnerHelper;
			}
		}

		// --- Methods
		public void Dispose()
		{
			// Stop calls go through the property too, so calling StopCoroutine before any start
			// creates the helper object.
			if (this.coroutineRunnerHelper != null)
				Object.Destroy(this.coroutineRunnerHelper.gameObject);
		}
	
		public Coroutine StartCoroutine(IEnumerator routine) {
			return this.CoroutineRunnerHelper.StartCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine) {
			this.CoroutineRunnerHelper.StopCoroutine(routine);
		}
		
		public void StopCoroutine(Coroutine routine) {
			this.CoroutineRunnerHelper.StopCoroutine(routine);
		}
	}

	class CoroutineRunnerHelper : MonoBehaviour {}
}
