/*
 * Defines the Soomla store catalogue. It holds one lifetime good that removes ads, bought through
 * market product sku_ad_removal at a listed price of 0.99, with no currencies, currency packs or
 * categories.
 */
using UnityEngine;
using Soomla.Store;

namespace Soomla.Store
{     
    public class StoreAssets : IStoreAssets
    {
        public static string REMOVE_ADS_PRODUCT_ID = "sku_ad_removal";
        public static string REMOVE_ADS_ID = "removeAds";

        public static VirtualGood REMOVE_ADS = new LifetimeVG("Remove ads", "removes all advertisements from the game", REMOVE_ADS_ID, new PurchaseWithMarket(REMOVE_ADS_PRODUCT_ID, 0.99));
        
        public int GetVersion()
        {
            return 1;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[]{ };
        }

        public VirtualGood[] GetGoods()
        {
            // InAppStore buys the good at index 0, so REMOVE_ADS must stay first in this array.
            return new VirtualGood[] { REMOVE_ADS };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] { };
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { };
        }
    }
}
