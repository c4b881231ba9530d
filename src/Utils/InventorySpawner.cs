/*
 * Keeps one slot per spawn point and fills every empty slot each frame with a random spawnable
 * item taken out of the inventory. A spawned item is removed from the Inventory, which reactivates
 * it, is told its location through OnSpawned, and is announced through onItemSpawnedEvent, which
 * subclasses use to place it. ReplaceItem empties the slot holding an item so the next Update
 * refills it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils {
    public abstract class InventorySpawner : MonoBehaviour {
        public delegate void OnItemSpawned(SpawnableInventoryItem item, Transform location);
        public event OnItemSpawned onItemSpawnedEvent = delegate { };
        [SerializeField] protected Inventory inventory = default;
        [SerializeField] protected Transform[] spawnPoints = default;

        private Element[] elements;

        protected virtual void Awake() {
            elements = new Element[spawnPoints.Length];

            for (int i = 0; i < elements.Length; ++i) {
                elements[i] = new Element();
                elements[i].location = spawnPoints[i];
            }
        }

        protected virtual void Update() {
            foreach (Element element in elements) {
                // A slot stays empty while the inventory holds no spawnable item and is retried
                // every frame.
                if (element.item == null) {
                    SpawnItem(element);
                }
            }
        }

        public void ReplaceItem(SpawnableInventoryItem item) {
            foreach (Element element in elements) {
                if (element.item == item) {
                    element.item = null;
                    break;
                }
            }
        }

        private class Element {
            public SpawnableInventoryItem item;
            public Transform location;
        }

        private void SpawnItem(Element element) {
            List<SpawnableInventoryItem> availableItems = GenerateAvailableItems();

            if(availableItems.Count > 0)
            {
                // Random.Range with int bounds excludes the maximum, so with 3 candidates the
                // index is 0, 1 or 2.
                SpawnableInventoryItem itemToSpawn = availableItems[Random.Range(0, availableItems.Count)];
                if(itemToSpawn != null)
                {
                    element.item = itemToSpawn;
                    // Removing it from the inventory also keeps it from being picked for another
                    // slot.
                    inventory.RemoveItem(element.item);
                    itemToSpawn.OnSpawned(element.location);
                    onItemSpawnedEvent(element.item, element.location);
                }

            }
        }

        private List<SpawnableInventoryItem> GenerateAvailableItems() {
            List<SpawnableInventoryItem> spawnableItems = new List<SpawnableInventoryItem>();

            foreach (InventoryItem item in inventory.Items) {
                // IsSubclassOf matches any subclass, and SpawnableInventoryItem is abstract, so
                // every spawnable instance passes.
                if (item.GetType().IsSubclassOf(typeof(SpawnableInventoryItem))) {
                    spawnableItems.Add(item as SpawnableInventoryItem);
                }
            }

            return spawnableItems;
        }
    }

    public abstract class SpawnableInventoryItem : InventoryItem {
        public virtual void OnSpawned(Transform location) { }
    }

}
