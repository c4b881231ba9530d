/*
 * Calls Resources.UnloadUnusedAssets repeatedly while the component is enabled, waiting the
 * serialized interval before each pass. It logs progress only when it rises. Enabling starts the
 * loop and disabling stops it.
 */
using System.Collections;

using UnityEngine;

namespace Utils
{
	public class BackgroundAssetUnloader : MonoBehaviour
	{
		[SerializeField]
		private float interval;

		protected void OnEnable()
		{
			Debug.Log("[BackgroundAssetUnloader] Started");
			// Started by name because StopCoroutine(string) in OnDisable stops only coroutines
			// that were started with that same string.
			StartCoroutine("BackgroundCleanup");
		}

		protected void OnDisable()
		{
			StopCoroutine("BackgroundCleanup");
			Debug.Log("[BackgroundAssetUnloader] Stopped");
		}


		private IEnumerator BackgroundCleanup()
		{
			while(true)
			{
				yield return new WaitForSeconds(interval);

				Debug.Log("[BackgroundAssetUnloader] Unloading unused assets...");
				AsyncOperation operation = UnityEngine.Resources.UnloadUnusedAssets();

				float progress = operation.progress;
				// Each pass yields frame by frame until it finishes, so passes never overlap; the
				// next wait starts only after isDone.
				while(!operation.isDone)
				{
					if(operation.progress > progress)
					{
						progress = operation.progress;
						Debug.Log("[BackgroundAssetUnloader] Progress: " + progress);
					}

					yield return null;
				}

				Debug.Log("[BackgroundAssetUnloader] Done");
			}
		}
	}
}
