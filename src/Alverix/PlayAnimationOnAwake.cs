/*
 * Plays the serialized key on one AnimationController on each enable, and again whenever setKey
 * replaces the key.
 */
using UnityEngine;

namespace Alverix
{
	public class PlayAnimationOnAwake : MonoBehaviour
	{
		[SerializeField] private Utils.AnimationController controller;
		[SerializeField] private string key;
		
		protected void OnEnable() {
			controller.Play(key);
		}

		public void setKey(string newKey){
			key = newKey;
			controller.Play(key);
		}
	}
}
