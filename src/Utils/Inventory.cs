/*
 * Keeps a list of InventoryItems whose GameObjects are hidden while held, and notifies listeners
 * when one is added or removed. Adding an item already held and removing one not held both do
 * nothing. The list assigned in the Inspector is hidden on Awake only when dissableOnStart is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils {
    public class Inventory : MonoBehaviour {
        public delegate void OnItemAdded(InventoryItem item);
        public delegate void OnItemRemoved(InventoryItem item);
        public event OnItemAdded onItemAddedEvent = delegate { };
        public event OnItemRemoved onItemRemovedEvent = delegate { };

        [SerializeField] private List<InventoryItem> items = default;
        [SerializeField] private bool dissableOnStart = true;

        public IEnumerable<InventoryItem> Items {
            get { return items; }
        }

        public int ItemCount {
            get { return items.Count; }
        }

        protected void Awake() {
            if (dissableOnStart) {
                foreach (InventoryItem item in items) {
                    item.gameObject.SetActive(false);
                }
            }
        }

        public void AddItem(InventoryItem item) {
            if (!items.Contains(item)) {
                items.Add(item);
                item.gameObject.SetActive(false);
                item.OnAddedToInventory();
                onItemAddedEvent(item);
            }
        }

        public void RemoveItem(InventoryItem item) {
            if (items.Contains(item)) {
                items.Remove(item);
                // The item's own hook and the removal event both run before its GameObject is made
                // active again.
                item.OnRemovedFromInventory();
                onItemRemovedEvent(item);
                item.gameObject.SetActive(true);
            }
        }

        public bool ContainsItem(InventoryItem item) {
            return items.Contains(item);
        }
    }
}
