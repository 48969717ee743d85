/*
 * Sets up the in-app store through the Soomla library, keeps this object alive across scene loads
 * and reacts to store events, turning advertisements off when the no-ads item is bought; the other
 * handlers only write to the log.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
using Soomla.AssetsExample;


public class InAppPurchaseManager : MonoBehaviour {

	void Start () 
	{     
		DontDestroyOnLoad(gameObject);
		
		// Handlers are attached before SoomlaStore.Initialize so the initialization event and any
		// early store events are received.
		StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
		StoreEvents.OnItemPurchased          += OnItemPurchased;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished  += onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized       += OnSoomlaStoreInitialized;
				
		SoomlaStore.Initialize(new MyIAPAssets());
		
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnSoomlaStoreInitialized()
	{
		// after store initialization we can use the inventory.	
		Debug.Log("Soomla Store Initialized");
	}

	public void OnItemPurchased(PurchasableVirtualItem pvi, string extra)
	{
		// Only the NO_ADDS item has an effect: it switches advertisements off through
		// GoogleAdsManager.
		if(pvi.ItemId == MyIAPAssets.NO_ADDS.ItemId)
		{
			GoogleAdsManager.Instance.IsEnableAdvertisement = false;
		}

	}

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		Debug.Log ("Market Purchasing Faild..");
	}

	public void onRestoreTransactionsStarted()
	{
		Debug.Log("Restore Transaction started");
	}

	public void onRestoreTransactionsFinished(bool success)
	{
		if(success)
		{
			Debug.Log ("Restore Transaction successfull");
			if (StoreInventory.GetItemBalance(MyIAPAssets.NO_ADDS.ItemId) > 0)
			{
				
			}
		}
	}

	public void onUnexpectedErrorInStore(string message)
	{
		Debug.Log(message);
	}
}
