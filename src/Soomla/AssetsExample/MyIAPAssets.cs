/*
 * Declares a Soomla store catalogue at version 0 with one virtual currency and one lifetime good
 * bought through the market, and no currency packs or categories.
 */
using UnityEngine;
using Soomla.Store;

namespace Soomla.AssetsExample {
	public class MyIAPAssets : IStoreAssets {
		public const string COIN_CURRENCY_ITEM_ID = "$";
		public const string NO_ADDS_PRODUCT_ID = "remove_ads";

		public int GetVersion() {
			return 0;
		}
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{COIN_CURRENCY};
		}
		public VirtualGood[] GetGoods() {
			return new VirtualGood[]{NO_ADDS};
		}
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[0];
		}
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[0];
		}

		public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency("diamonds", string.Empty, COIN_CURRENCY_ITEM_ID);
		/// <summary>
		/// Bought once through the market under product id remove_ads at price 1.99 and kept for
		/// good; "no_adds" is its item id.
		/// </summary>
		public static VirtualGood NO_ADDS = new LifetimeVG("Remove Adds", "Never Shown Adds", "no_adds", new PurchaseWithMarket(NO_ADDS_PRODUCT_ID, 1.99));
	}
}
