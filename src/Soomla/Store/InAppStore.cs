/*
 * Runs the remove-ads purchase screen. It copies the owned balance of the remove-ads good into the
 * Ads-Removed preference that the ad code reads, shows the market price once item details arrive,
 * and locks buying after a purchase or when the preference is already 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Soomla.Store;

namespace Soomla.Store
{
    public class InAppStore : MonoBehaviour
    {   
        private List<VirtualGood> virtualGoods;    
        public  Text adsPrice;

        private bool buyingLocked;

        [SerializeField]
        Button storeButton;

        [SerializeField]
        GameObject rateMePrefab;

        private void Start()
        {
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnMarketItemsRefreshFinished += MarketCallback;

            virtualGoods = StoreInfo.Goods; //Get all the goods from storeassets.cs

            SoomlaStore.RefreshMarketItemsDetails(); //Fetch item info at start

            // The ad code treats 0 as "show ads" and anything else as removed, while CheckProducts
            // locks the button only on exactly 1.
            PlayerPrefs.SetInt("Ads-Removed", StoreInventory.GetItemBalance(StoreAssets.REMOVE_ADS_ID));

            CheckProducts();
        }

        public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
        {
            adsPrice.text = "-";
            buyingLocked = true;
            rateMePrefab.SetActive(true);
            // Any completed market purchase sets this, because StoreAssets lists remove-ads as its
            // only good.
            PlayerPrefs.SetInt("Ads-Removed", 1);
            CheckProducts();

        }        

        public void MarketCallback(List<MarketItem> marketItems)
        {
            for (int i = 0; i < marketItems.Count; i++)
            {
                if (marketItems[i].ProductId == StoreAssets.REMOVE_ADS_PRODUCT_ID)
                {
                    adsPrice.text = marketItems[i].MarketPriceAndCurrency;                    
                }
            }
        }            
                     
        public void RemoveAds()
        {
            if(!buyingLocked)
            {
                //buys remove ads product
                try                
                {
                    // Index 0 is REMOVE_ADS, the only good that StoreAssets.GetGoods returns.
                    StoreInventory.BuyItem(virtualGoods[0].ItemId); // Removes ad, [0] contains removeAds key
                }
                catch (Exception exc)
                {
                    Debug.Log("SOOMLA/UNITY" + exc.Message);
                }
            }
            
        }

        private void CheckProducts()
        {
            if(PlayerPrefs.GetInt("Ads-Removed") == 1)
            {                
                adsPrice.text = "-";
                buyingLocked = true;
                storeButton.interactable = false;
            }
        }

        public void restoreInventory()
        {
           SoomlaStore.RestoreTransactions(); // Restores purchased items if you uninstalled the app 
           // CheckProducts reads the preference right after the restore call, so it locks the
           // button only if the value is already 1 at that point.
           CheckProducts();
        }
     }
 }
