/*
 * Plays a full-screen splash movie once per run with the music and SFX mixer groups muted. It then
 * waits for a boot-up interstitial if one is configured, restores the volumes and hides the splash
 * object. The static flag is shared by every instance, so a later Play object skips the movie and
 * deactivates itself at once in Start.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Audio;
using Utils;

namespace Alverix
{
	public class Play : MonoBehaviour 
	{
		[SerializeField] private string path;
		/// <summary>
		/// Static, so it keeps its value across scene loads for the rest of the process; it is set
		/// right after GoToMainMenu is started.
		/// </summary>
		private static bool isPlayed;

		private GetAdsData adsData;
		private AdMobScript admobScript;

		[SerializeField] private AudioMixer audioMixer;

		private void Start()
		{
			adsData = Dependencies.Get<GetAdsData>();
			admobScript = Dependencies.Get<AdMobScript>();

			if(!isPlayed)
			{
				StartCoroutine(PlayHandheldMovie());
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		private IEnumerator PlayHandheldMovie()
		{
            // These are exposed mixer parameters in decibels; -80 is the mixer's floor, so both
            // groups go silent until GoToMainMenu sets them back to 0.
            audioMixer.SetFloat("MusicGroup", -80f);
            audioMixer.SetFloat("SFXGroup", -80f);

            Handheld.PlayFullScreenMovie(path, Color.white, FullScreenMovieControlMode.Hidden);
			yield return new WaitForEndOfFrame();

			StartCoroutine(GoToMainMenu());

			isPlayed = true;
		}

		private IEnumerator GoToMainMenu()
		{
			Debug.Log("[Play] Starting the coroutine that will bring me to the main menu.");

			// The ad path runs only when the ad entry exists and the boot-up check passes;
			// otherwise control goes straight to restoring audio.
			if(adsData.CheckIfAdExistByString("ADBootUp") && adsData.CheckBootUpAd("ADBootUp"))
			{
				// Polls once per frame with no time limit, so the splash stays up until that
				// interstitial reports loaded.
				while(!admobScript.getInterstitialList[32].IsLoaded())
				{
					Debug.Log("[Play] position 32 in GetInterstitialList has not loaded yet.");
					yield return new WaitForEndOfFrame();
				}

				if(adsData.CheckIfAdExistByString("ADBootUp"))
				{
					admobScript.ShowInterstitial(33);
					Debug.Log("[Play] I am supposed to show: " + admobScript.getInterstitialList[32]);
				}
				else
				{
					Debug.LogWarning("[Play] Bootup Interstitial does not exist.");
					yield return null;
				}
			}

			Debug.Log("[Play] Went through the interstitial bootup region, continuing like normal.");

            audioMixer.SetFloat("MusicGroup", 0f);
            audioMixer.SetFloat("SFXGroup", 0f);

            // When the boot-up ad applies, the splash hides at once; otherwise it stays visible
            // for another 1.2 seconds.
            if (adsData.CheckBootUpAd("ADBootUp"))
			{
				gameObject.SetActive(false);
				Debug.Log("[Play] Dissabling splash screen object.");
			}
			else
			{
				yield return new WaitForSeconds(1.2f);
				gameObject.SetActive(false);
				Debug.Log("[Play] Dissabling splash screen object.");

			}
		}
	}
}
