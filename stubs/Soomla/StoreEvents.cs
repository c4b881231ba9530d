// Stands in for the in-app store's event hub. The fields are public so the host or a test can
// raise them itself, e.g. StoreEvents.OnMarketPurchase(item, payload, extra) to simulate a purchase.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
    }
}
