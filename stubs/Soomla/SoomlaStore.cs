// Stands in for the in-app store itself. There is no billing: the catalogue is kept, market
// details are made from the catalogue's own prices, and no purchase ever completes, so every
// balance stays 0. Only a caller raising StoreEvents.OnMarketPurchase itself simulates a purchase.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public static class StoreInfo
    {
        public static List<VirtualGood> Goods = new List<VirtualGood>();
    }

    public static class SoomlaStore
    {
        public static bool Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Goods = new List<VirtualGood>(storeAssets.GetGoods());
            Debug.Log("[Store] initialized with " + StoreInfo.Goods.Count + " good(s), version " + storeAssets.GetVersion());
            StoreEvents.OnSoomlaStoreInitialized();
            return true;
        }

        public static void RefreshMarketItemsDetails()
        {
            List<MarketItem> items = new List<MarketItem>();
            foreach (VirtualGood good in StoreInfo.Goods)
            {
                PurchaseWithMarket market = good.PurchaseType as PurchaseWithMarket;
                if (market != null) items.Add(new MarketItem(market.MarketItem.ProductId, market.MarketItem.Price));
            }
            Debug.Log("[Store] market details refreshed for " + items.Count + " item(s)");
            StoreEvents.OnMarketItemsRefreshFinished(items);
        }

        public static void RestoreTransactions()
        {
            Debug.Log("[Store] restore transactions: nothing was restored");
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            Debug.Log("[Store] purchase of " + itemId + " was not completed (no billing in this build)");
        }

        public static int GetItemBalance(string itemId)
        {
            return 0;
        }
    }
}
