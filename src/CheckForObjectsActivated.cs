using System.Collections.Generic;
using UnityEngine;
using Utils;

public class CheckForObjectsActivated : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> objects = new List<GameObject>();      // Objects to check
    [SerializeField]
    private GeneralGameboardFunctions gameboardFunctions;           // Refence to complete
    private int toComplete;                                         // Amount of objects to check
    [SerializeField]
    private int completionDelay;                                    // Delay before complete
    private AudioManager manager;                                   // Audio manager
    [SerializeField]
    private AudioAsset soundOnComplete;                             // Sound on Complete
    private bool playing;                                           // State for sound
    private bool isCompleting;                                      // State for completion

    void Awake()
    {
        toComplete = objects.Count;
        manager = Dependencies.Get<AudioManager>();
    }

    void Update()
    {

        // Removing inside a forward loop skips the element that slides into index i; it is picked
        // up on a later frame.
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].activeInHierarchy)
            {
                // Each activated object is counted once, as it leaves the list on its first active
                // frame.
                toComplete--;
                objects.Remove(objects[i]);
            }
        }

        // Check if all objects are activated
        if (toComplete <= 0)
        {   
            // Stops the sound repeating on later frames.
            if(!playing)
            {
                playing = true;
                manager.Play(soundOnComplete, false);
            }
            // Completion is scheduled only once, even though Update keeps running.
            if(!isCompleting)
            {
                isCompleting = true;
                Invoke("Complete", completionDelay);
            }
        }
    }

    /// <summary>
    /// Complete gameboard.
    /// </summary>
    private void Complete()
    {
        isCompleting = true;
        gameboardFunctions.CompletedGameboard();
    }
}
