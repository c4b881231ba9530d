/*
 * Subscribes to onDestroy on every listed DraggableOutOfBounds and plays completionAnimation once
 * the list is empty, which happens after each element has reported leaving its bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class GameBoard13CompletionChecker : MonoBehaviour
{
    [SerializeField]
    AnimationController animationController;

    [SerializeField]
    float delay;

    [SerializeField]
    string completionAnimation;

    [SerializeField]
    List<DraggableOutOfBounds> draggableOutOfBounds = new List<DraggableOutOfBounds>();
    
	// Use this for initialization
	void Start ()
	{
	    for (int i = 0; i < draggableOutOfBounds.Count; i++)
	    {
	        draggableOutOfBounds[i].onDestroy += OnDestroyDraggableElement;
	    }
	}
	
    void OnDestroyDraggableElement(DraggableOutOfBounds value)
    {
        Debug.Log("[GameBoard13CompletionChecker] onDestroy called on element: " + value);
        // An element that reports twice is found only the first time, so a repeat report leaves
        // the count unchanged.
        draggableOutOfBounds.Remove(value);
        if (draggableOutOfBounds.Count <= 0)
        {
            animationController.Play(completionAnimation);            
            value.onDestroy -= OnDestroyDraggableElement;
        }
    }
}
