/*
 * Initializes the store with a SoomlaTest built from the inspector's purchaseIDs and subscribes
 * handlers to its events. Every handler logs and appends its text to s. Only a market purchase of
 * the first ID changes game state, by storing the remove-ads flag and hiding the banner.
 */
using UnityEngine;

  using System.Collections.Generic;
using Soomla.Store;
using Soomla;

public class SoomlaFoo : MonoBehaviour {

    public string[] purchaseIDs;

    /// <summary>
    /// Event texts are appended with no separator, after a placeholder start value.
    /// </summary>
    private string s = "<nothing>";
	
	// Use this for initialization
	void Start () {
        Debug.Log("Initialize Soomla Foo Purchase Items No-"+purchaseIDs.Length);
        SoomlaStore.Initialize(new SoomlaTest(purchaseIDs));

        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;

        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;

        StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
	}

    public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);

        s += "OnMarketPurchaseStarted: " + pvi.ItemId;
    }

    public void OnItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
        s += "OnItemPurchaseStarted: " + pvi.ItemId;
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string item, Dictionary<string, string> parameters)
    {
        Debug.Log("OnMarketPurchase: " + pvi.ItemId);
        // purchaseIDs must hold at least one entry; purchases of other IDs are only logged.
        if (pvi.ItemId == purchaseIDs[0])
        {            
            remove_ads();
          Debug.Log("Test Purchased Successfully !");
        }
        s += "OnMarketPurchase: " + pvi.ItemId;
    }

    public void OnItemPurchased(PurchasableVirtualItem pvi, string item)
    {
        Debug.Log("OnItemPurchased: " + pvi.ItemId);
        s += "OnItemPurchased: " + pvi.ItemId ;
    }

    public void OnStoreControllerInitialized()
    {
        Debug.Log("OnStoreControllerInitialized");
        s += "OnStoreControllerInitialized" ;
    }

    public void OnUnexpectedErrorInStore(string err)
    {
        Debug.Log ("OnUnexpectedErrorInStore"+err);
        s += "OnUnexpectedErrorInStore" + err ;
    }

    public void remove_ads()
    {
        
        // After the flag is stored, later purchase events skip the banner call.
        if (!PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"))
        {
            GSSdk.Instance.HideBanner();
            PlayerPrefsX.SetBool("snowexcavator_unlock_remove_ads", true);            
        }
    }
}
