using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Holds information on a list of elements, and selects an element in sequential random order.
	/// Meaning, that when an element is selected, it can't be selected again until all other
	/// elements are selected.
	/// Hold up, what?
	/// Example: Suppose you have 3 elements: apple, pear, orange.
	/// Everytime you select the next element, it may return any of the 3 elements,
	/// but not twice in a row.
	/// Calling the method GetNext 6 times may return the following result:
	/// apple, pear, orange, pear, orange, apple
	/// </summary>
	public class SequentialRandom<T> where T : class
	{
		private List<T> currentOrder;
		private List<T> elements;

		public SequentialRandom(IEnumerable<T> elements)
		{
			currentOrder = new List<T>();

			this.elements = new List<T>(elements);
			if(this.elements.Count <= 0)
			{
				Debug.LogError("[SequentialRandom] No elements received.");
			}
		}


		public void Reset()
		{
			currentOrder.Clear();
		}

		public T GetNext()
		{
			T selection;
			// Once every element has been returned, a new round begins, and its first pick avoids
			// the last element of the previous round.
			if(currentOrder.Count >= elements.Count)
			{
				// With a single element it is returned every time, because avoiding a repeat is
				// impossible.
				if(elements.Count > 1)
				{
					do
					{
						selection = elements[UnityEngine.Random.Range(0, elements.Count)];
					}
					while(currentOrder[currentOrder.Count - 1] == selection);
				}
				else if(elements.Count > 0)
				{
					selection = elements[UnityEngine.Random.Range(0, elements.Count)];
				}
				else
				{
					throw new InvalidOperationException("[SequentialRandom] No elements received.");
				}

				currentOrder.Clear();
				currentOrder.Add(selection);
			}
			else
			{
				// Retries random picks until it finds one not yet used this round; elements must
				// be distinct, or the round can never finish.
				while(true)
				{
					selection = elements[UnityEngine.Random.Range(0, elements.Count)];
					if(!currentOrder.Contains(selection))
					{
						currentOrder.Add(selection);
						break;
					}
				}
			}

			return selection;
		}
	}
}
