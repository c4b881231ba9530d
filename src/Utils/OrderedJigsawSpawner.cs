/*
 * Picks which spawned jigsaw piece may be placed next. Spawned pieces go into the available list,
 * and a placed piece leaves it and clears Current. On the next LateUpdate, a new current is picked
 * at random from what remains. Current stays null while nothing is available.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	public class OrderedJigsawSpawner : MonoBehaviour
	{
		[SerializeField] private Jigsaw jigsaw;
		[SerializeField] private InventorySpawner spawner;

		private List<JigsawElement> available;


		public JigsawElement Current { get; private set; }


		protected void Awake()
		{
			available = new List<JigsawElement>();
		}

		protected void OnEnable()
		{
			spawner.onItemSpawnedEvent += OnItemSpawned;

			jigsaw.onElementPlacedEvent += OnElementPlaced;
		}

		protected void OnDisable()
		{
			spawner.onItemSpawnedEvent -= OnItemSpawned;

			jigsaw.onElementPlacedEvent -= OnElementPlaced;
		}

		protected void LateUpdate()
		{
			if(Current == null)
			{
				Generate();
			}
		}

		public void Generate()
		{
			if(available.Count > 0)
			{
				// Random.Range with int bounds excludes the maximum, so the index is always valid.
				Current = available[UnityEngine.Random.Range(0, available.Count)];
			}
		}

		public bool IsCurrent(InventoryItem item)
		{
			return item == Current;
		}


		private void OnItemSpawned(InventoryItem item, Transform point)
		{
			available.Add(item as JigsawElement);
		}

		private void OnElementPlaced(JigsawElement element)
		{
			// Clearing Current makes LateUpdate pick a new piece on the following frame.
			available.Remove(element);

			Current = null;

		}
	}
}
