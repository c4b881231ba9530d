/*
 * Places each spawned item immediately: on the spawner's event it activates the item's GameObject
 * and moves it to the spawn point, subscribing only while enabled.
 */
using UnityEngine;

namespace Utils {
    public class InstantInventorySpawner : InventorySpawner {
        protected void OnEnable() {
            onItemSpawnedEvent += OnItemSpawnedEvent;
        }

        protected void OnDisable() {
            onItemSpawnedEvent -= OnItemSpawnedEvent;
        }

        private void OnItemSpawnedEvent(InventoryItem item, Transform point) {
            item.gameObject.SetActive(true);
            item.transform.position = point.position;
        }
    }
}
