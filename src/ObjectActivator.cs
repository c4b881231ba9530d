/*
 * When the LocalEvents source reports an AnimationStopEvent keyed IntroCompleted, activates each
 * listed object and then spawns each JigsawElement at the transform of the object at the same
 * index.
 */
using UnityEngine;
using Utils;

public class ObjectActivator : MonoBehaviour
{
	[SerializeField]
	private LocalEvents ActivateSendEvent;

	[SerializeField]
	private GameObject[] objectsToActivate;
	[SerializeField]
	private JigsawElement[] elements;
	[SerializeField]
	private Transform[] activatePositions;

	protected void OnEnable()
	{
		ActivateSendEvent.AddListener<AnimationStopEvent> (AnimationStopEvents);
        Debug.Log("enabled");
	}

	protected void OnDisable()
	{
		ActivateSendEvent.RemoveListener<AnimationStopEvent> (AnimationStopEvents);
        Debug.Log("disabled");
    }

	void AnimationStopEvents(AnimationStopEvent evt)
	{
        Debug.Log(evt);
		switch (evt.Key)
		{
		case "IntroCompleted":
			ActivateObjects();
			break;
		}

	}

	private void ActivateObjects()
	{
		for (int i = 0; i < objectsToActivate.Length; i++)
		{
			objectsToActivate[i].SetActive(true);
		}

		// elements must be no longer than objectsToActivate, since element i uses object i.
		for (int i = 0; i < elements.Length; i++)
		{
			elements[i].OnSpawned(objectsToActivate[i].transform);
		}
	}
}
