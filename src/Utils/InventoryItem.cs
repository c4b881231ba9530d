/*
 * Base class for items an Inventory can hold, with empty, overridable add and remove hooks.
 */
using UnityEngine;

namespace Utils {
    public abstract class InventoryItem : MonoBehaviour {
        public virtual void OnAddedToInventory() { }

        public virtual void OnRemovedFromInventory() { }
    }
}
