/*
 * Runs a memory game over inventory cards grouped by ID. Each Update opens newly clicked cards and
 * adds them to the selection. A selection that mixes two IDs closes all of it; one that holds a
 * whole group locks and completes that group. Locked cards are then counted toward completion, and
 * when all are locked the complete event fires and the component disables itself. An ID with only
 * one card disables the game in Awake.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class Memory : MonoBehaviour
	{
		public delegate void OnMemoryComplete();
		public delegate void OnSetCompleted(IEnumerable<MemoryElement> elements);

		[SerializeField] private Inventory inventory;

		/// <summary>
		/// Maps each card ID to every card sharing it; the size of a group is how many cards the
		/// player must match.
		/// </summary>
		private Dictionary<int, List<MemoryElement>> elements;
		private List<MemoryElement> completedElements;
		private List<MemoryElement> selectedElements;

		private int totalCards;

		public event OnMemoryComplete onMemoryCompleteEvent = delegate { };
		public event OnSetCompleted onSetCompletedEvent = delegate { };


		protected void Awake()
		{
			elements = new Dictionary<int, List<MemoryElement>>();
			completedElements = new List<MemoryElement>();
			selectedElements = new List<MemoryElement>();

			foreach(InventoryItem item in inventory.Items)
			{
				// Only the exact MemoryElement type is accepted; subclasses are logged as invalid.
				if(item.GetType() == typeof(MemoryElement))
				{
					MemoryElement element = item as MemoryElement;

					if(!elements.ContainsKey(element.ID))
					{
						elements.Add(element.ID, new List<MemoryElement>());
					}

					elements[element.ID].Add(element);
					++totalCards;
				}
				else
				{
					Debug.LogException(new ArgumentException("[Memory] Invalid item in inventory"), item);
				}
			}

			foreach(KeyValuePair<int, List<MemoryElement>> kvp in elements)
			{
				// A lone card could never be matched, so the game disables itself instead of never
				// finishing.
				if(kvp.Value.Count == 1)
				{
					Debug.LogException(new ArgumentException("[Memory] There's just 1 element with ID " + kvp.Key));
					enabled = false;
				}
			}
		}

		protected virtual void Update()
		{
			// Order matters: IsClicked clears its flag when read, so opening must run once per
			// frame before the selection is checked.
			CheckElementsOpen();
			CheckOpenElements();

			CheckElementsCompletion();

			CheckForCompletion();
		}


		private void CheckElementsCompletion()
		{
			foreach(KeyValuePair<int, List<MemoryElement>> kvp in elements)
			{
				foreach(MemoryElement element in kvp.Value)
				{
					if(element.IsLocked && !completedElements.Contains(element))
					{
						completedElements.Add(element);
					}
				}
			}
		}

		private void CheckElementsOpen()
		{
			foreach(KeyValuePair<int, List<MemoryElement>> kvp in elements)
			{
				foreach(MemoryElement element in kvp.Value)
				{
					if(element.IsClicked && !completedElements.Contains(element))
					{
						element.Open();
						selectedElements.Add(element);
					}
				}
			}
		}

		private void CheckOpenElements()
		{
			// -1 marks an empty selection. Example: the selected IDs 3, 3, 5 hit a mismatch at 5,
			// and every open card closes.
			int selectionID = -1;

			foreach(MemoryElement element in selectedElements)
			{
				if(selectionID == -1)
				{
					selectionID = element.ID;
				}
				else if(element.ID != selectionID)
				{
					CloseOpenCards();
					break;
				}
			}

			// A group of three needs all three selected before it completes; two matching cards
			// from it just wait.
			if(selectionID != -1 && selectedElements.Count == elements[selectionID].Count)
			{
				CompleteCardSet();
			}
		}

		private void CheckForCompletion()
		{
			if(completedElements.Count >= totalCards)
			{
				onMemoryCompleteEvent();

				enabled = false;
			}
		}


		private void CompleteCardSet()
		{
			foreach(MemoryElement element in selectedElements)
			{
				element.IsLocked = true;
				element.Complete();
			}

			// Listeners get the live selection list, which is cleared right after, so they must
			// copy it to keep it.
			onSetCompletedEvent(selectedElements);

			selectedElements.Clear();
		}

		private void CloseOpenCards()
		{
			foreach(MemoryElement element in selectedElements)
			{
				element.Close();
			}

			selectedElements.Clear();
		}
	}
}
