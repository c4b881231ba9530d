using UnityEngine;
using Soomla.Store;

namespace Soomla.Store
{
    public class SoomlaInitialize : MonoBehaviour, Utils.IInitializer
    {
        /// <summary>
        /// True once the store has reported that it is initialized.
        /// </summary>
        public bool Done { get; private set; }

        void Start()
        {
            // Subscribe before Initialize so the initialized event cannot be missed.
            StoreEvents.OnSoomlaStoreInitialized += OnStoreInitialized;
            SoomlaStore.Initialize(new StoreAssets());
        }

        public void OnStoreInitialized()
        {
            // Uses the literal id, which must stay equal to StoreAssets.REMOVE_ADS_ID.
            PlayerPrefs.SetInt("Ads-Removed", StoreInventory.GetItemBalance("removeAds"));
            Done = true;
        }
    }
}
