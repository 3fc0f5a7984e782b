// A plain stand-in for the Soomla Store in-app billing plug-in (a billing service): nobody pays
// here, so every purchase ends in an unpaid error. Nothing in it raises OnMarketPurchase or
// OnItemPurchased; only a test's own call can.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        PurchasableVirtualItem[] GetGoods();
    }

    public class PurchasableVirtualItem
    {
        public string ItemId;

        public PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }
    }

    public static class SoomlaStore
    {
        internal static PurchasableVirtualItem[] goods = new PurchasableVirtualItem[0];

        public static void Initialize(IStoreAssets storeAssets)
        {
            goods = storeAssets.GetGoods();
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<string> OnUnexpectedErrorInStore = delegate { };
    }

    public static class StoreInventory
    {
        /// <summary>Starts the purchase of a registered good; it is never paid.</summary>
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem good = SoomlaStore.goods.FirstOrDefault(g => g.ItemId == itemId);
            if (good != null)
            {
                StoreEvents.OnMarketPurchaseStarted(good);
            }
            StoreEvents.OnUnexpectedErrorInStore(": the purchase of " + itemId + " was not paid");
        }
    }
}
