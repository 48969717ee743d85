// Stand-in for the Soomla store plug-in (Soomla.Store), a billing service that is not here. It
// answers unpaid: buying a market item is cancelled, an unknown id is an error, balances stay 0.
// Nothing here raises OnItemPurchased.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();

		VirtualCurrency[] GetCurrencies ();

		VirtualGood[] GetGoods ();

		VirtualCurrencyPack[] GetCurrencyPacks ();

		VirtualCategory[] GetCategories ();
	}

	public abstract class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		/// <summary>
		/// The product id and price are dropped; nothing here reaches a market.
		/// </summary>
		public PurchaseWithMarket (string productId, double price)
		{
		}
	}

	public abstract class VirtualItem
	{
		/// <summary>
		/// The name and description are dropped; only the item id is kept, and it is all BuyItem
		/// matches on.
		/// </summary>
		protected VirtualItem (string name, string description, string itemId)
		{
			ItemId = itemId;
		}

		public string ItemId { get; private set; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId)
		{
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		public PurchaseType PurchaseType { get; private set; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public abstract class VirtualCurrencyPack : PurchasableVirtualItem
	{
		protected VirtualCurrencyPack (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCategory
	{
	}

	public static class StoreEvents
	{
		public static Action<string> OnUnexpectedErrorInStore;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action OnRestoreTransactionsStarted;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action OnSoomlaStoreInitialized;
	}

	public static class SoomlaStore
	{
		internal static List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem> ();

		public static void Initialize (IStoreAssets assets)
		{
			// Only goods and currency packs are kept, so buying any other id reports an unknown
			// item. Currencies, categories and the version are not read.
			items = assets.GetGoods ().Cast<PurchasableVirtualItem> ().Concat (assets.GetCurrencyPacks ()).ToList ();
			StoreEvents.OnSoomlaStoreInitialized?.Invoke ();
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem (string itemId)
		{
			PurchasableVirtualItem item = SoomlaStore.items.FirstOrDefault (i => i.ItemId == itemId);
			if (item == null) {
				StoreEvents.OnUnexpectedErrorInStore?.Invoke ("Unknown item " + itemId);
			} else if (item.PurchaseType is PurchaseWithMarket) {
				StoreEvents.OnMarketPurchaseCancelled?.Invoke (item);
			}
		}

		public static int GetItemBalance (string itemId)
		{
			return 0;
		}
	}
}
