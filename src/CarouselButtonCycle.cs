/*
 * Starting 5 seconds after Awake and then every 10 seconds, plays one randomly chosen entry of
 * keys on the controller.
 */
using UnityEngine;
using Utils;

public class CarouselButtonCycle : MonoBehaviour {
	[SerializeField]
	private AnimationController controller;
	[SerializeField]
	private string[] keys;

	protected void Awake()
	{
		InvokeRepeating("PlayRandomAnimation",5f,10f);
	}

	private void PlayRandomAnimation()
	{
		int randomNum = UnityEngine.Random.Range(0,keys.Length);
		controller.Play(keys[randomNum]);
	}
}
