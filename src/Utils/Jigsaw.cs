/*
 * Runs a jigsaw built from the inventory's JigsawElement items. Each LateUpdate, it finds pieces
 * that became locked and marks each as completed once. For each such piece it raises the placed
 * event, refills the spawner, swaps the Spine attachment, picks an animation and can hide the
 * piece. Once every element is completed, it raises the complete event and disables itself. After
 * the delay, it plays the completion animation and sound.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class Jigsaw : MonoBehaviour
	{
		public delegate void OnJigsawComplete();
		public delegate void OnElementPlaced(JigsawElement element);


		[SerializeField] private Inventory inventory;
		[SerializeField] private InventorySpawner spawner;
		[SerializeField] private AnimationController animationController;
		[SerializeField] private string completeEvent;
		[SerializeField] private float delay;
		[SerializeField] private SlotsChanger slotChanger;
		[SerializeField] private AudioAsset completionSound;
		/// <summary>
		/// Consumed from the front: each placement that uses this list plays entry 0 and then
		/// removes it.
		/// </summary>
		[SerializeField] private List<string> orderedAnimations = new List<string>();
		[SerializeField] private bool destroyOnLock = true;

		private List<JigsawElement> elements;
		private List<JigsawElement> completedElements;

		private AudioManager manager;

		/// <summary>
		/// Starts with an empty delegate, so raising the event needs no null check when nothing has
		/// subscribed.
		/// </summary>
		public event OnJigsawComplete onJigsawCompleteEvent = delegate { };
		public event OnElementPlaced onElementPlacedEvent = delegate { };


		public IEnumerable<JigsawElement> Elements
		{
			get { return elements; }
		}

		public IEnumerable<JigsawElement> CompletedElements
		{
			get { return completedElements; }
		}

		/// <summary>
		/// Builds a new list on each read: every element minus the completed ones.
		/// </summary>
		public IEnumerable<JigsawElement> AvailableElements
		{
			get
			{
				List<JigsawElement> list = new List<JigsawElement>(elements);

				foreach(JigsawElement item in completedElements)
				{
					list.Remove(item);
				}

				return list;
			}
		}


		protected void Awake()
		{
			manager = Dependencies.Get<AudioManager>();
			elements = new List<JigsawElement>();
			completedElements = new List<JigsawElement>();

			InitializeElements();
		}

		/// <summary>
		/// LateUpdate runs after every Update, so a piece that locked itself in its own Update this
		/// frame is already seen here.
		/// </summary>
		protected virtual void LateUpdate()
		{
			SpawnElements();
			CheckForCompletion();
		}


		private void InitializeElements()
		{
			foreach(InventoryItem item in inventory.Items)
			{
				// Accepts JigsawElement and its subclasses; any other item is logged and left out
				// of the count.
				if(item.GetType().IsSubclassOf(typeof(JigsawElement)) ||
					item.GetType() == typeof(JigsawElement))
				{
					elements.Add(item as JigsawElement);
				}
				else
				{
					Debug.LogException(new ArgumentException("[Jigsaw] Invalid item in inventory"), item);
				}
			}
		}

		private void SpawnElements()
		{
			foreach(JigsawElement element in elements)
			{
				// completedElements guards against handling the same locked piece twice on later
				// frames.
				if(element.Locked && !completedElements.Contains(element))
				{
					onElementPlacedEvent(element);

					completedElements.Add(element);

					// The placed piece frees its spawn point, which refills from the inventory.
					if(spawner != null)
					{
						spawner.ReplaceItem(element);
					}

					// Both the slot and attachment names must be non-empty for the skeleton to
					// change.
					if((slotChanger != null) && element.SpineSlot != string.Empty && element.SpineAttachment != string.Empty)
					{
						slotChanger.ActivateSlot(element.SpineSlot, element.SpineAttachment, element);
					}

					// The element's own animation plays only when no ordered list exists.
					// Otherwise the next ordered one plays, but never on the last placement.
					// Example with 3 elements and 2 ordered entries: the first and second
					// placements play entries 0 and 1, and the third plays nothing because 3 is
					// not below 3, which leaves room for the completion animation.
					if(element.AnimationToPlay != string.Empty || orderedAnimations.Count > 0)
					{
						if(element.AnimationToPlay != string.Empty && orderedAnimations.Count == 0)
						{
							animationController.Play(element.AnimationToPlay);
						}
						else if(completedElements.Count < elements.Count)
						{
							animationController.Play(orderedAnimations[0]);
							orderedAnimations.Remove(orderedAnimations[0]);
						}
					}


					if(destroyOnLock)
					{
						element.gameObject.SetActive(false);
					}
				}
			}
		}

		private void CheckForCompletion()
		{
			// With zero elements this is true on the first LateUpdate, so the puzzle completes
			// immediately.
			if(completedElements.Count >= elements.Count)
			{
				onJigsawCompleteEvent();

				// Disabling stops LateUpdate, so the complete event fires only once.
				enabled = false;

				Invoke("PlayCompleteAnimation", delay);
			}
		}

		private void PlayCompleteAnimation()
		{
			if(animationController != null)
			{
				animationController.Play(completeEvent);
			}

			if(completionSound != null)
			{
				manager.Play(completionSound, false);
			}
		}
	}
}
