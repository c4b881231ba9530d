/*
 * Sends an AudioAsset to the AudioManager fetched in Awake, playing it once without looping.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    private Utils.AudioManager manager;

    private void Awake() {
        this.manager = Utils.Dependencies.Get<Utils.AudioManager>();
    }
    
    public void Play(Utils.AudioAsset audioAsset) {
        this.manager.Play(audioAsset, false);
    }
}
