/*
 * Plays one shared key on every controller in the serialized array on each enable, and again after
 * setKey replaces the key.
 */
using UnityEngine;

public class PlayMultipleAnimationsOnAwake : MonoBehaviour
{
	[SerializeField] private Utils.AnimationController[] controllers;
	[SerializeField] private string key;

	protected void OnEnable() {
		// An empty array plays nothing and raises no error.
		for(int i = 0; i < controllers.Length; i++){
			controllers[i].Play(key);
		}
	}
	
	public void setKey(string newKey){
		key = newKey;
		for(int i = 0; i < controllers.Length; i++){
			controllers[i].Play(key);
		}
	}
}
