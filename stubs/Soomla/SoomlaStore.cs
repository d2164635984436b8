// Stand-in for the Soomla store (billing): SoomlaStore (setup, restore, market purchases), StoreInfo (items by
// id) and StoreInventory (balances, giving, taking, buying). Balances are kept in memory only.
//
// A market purchase (BuyItem of an item paid with PurchaseWithMarket: the onion packs, the ad removal) is never
// paid here: it is logged as unpaid and nothing is added. It stays pending. SoomlaStore.CompleteMarketPurchase
// marks a pending purchase paid and delivers it: it is TEST-ONLY. Only a test's own call may use it; no start,
// setting, scene builder, command or class of the game or the host may call it.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		/// <summary>Takes the game's items. Every balance and pending market purchase starts over from nothing.</summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetItems(storeAssets);
			StoreInventory.Clear();
		}

		/// <summary>Asks the market for earlier purchases to give again. There are none here: restores nothing.</summary>
		public static void RestoreTransactions()
		{
		}

		/// <summary>
		/// TEST-ONLY. Marks one pending (asked, unpaid) market purchase of itemId paid and gives the item (a pack
		/// gives its currency). Returns false, adding nothing, when no purchase of itemId is pending.
		/// Only a test's own call may use this; nothing in the game or the host may call it.
		/// </summary>
		public static bool CompleteMarketPurchase(string itemId)
		{
			if (!StoreInventory.RemovePending(itemId))
			{
				UnityEngine.Debug.Log("Store: no market purchase of " + itemId + " is waiting for payment.");
				return false;
			}
			StoreInventory.GiveItem(itemId, 1);
			UnityEngine.Debug.Log("Store: market purchase of " + itemId + " was paid and delivered.");
			return true;
		}
	}

	public static class StoreInfo
	{
		private static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		internal static void SetItems(IStoreAssets storeAssets)
		{
			items = new Dictionary<string, VirtualItem>();
			foreach (VirtualCurrency currency in storeAssets.GetCurrencies())
			{
				items[currency.ItemId] = currency;
			}
			foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks())
			{
				items[pack.ItemId] = pack;
			}
			foreach (VirtualGood good in storeAssets.GetGoods())
			{
				items[good.ItemId] = good;
			}
		}

		/// <summary>The item with that id. Throws when the store has no such item (or was not initialized).</summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId == null || !items.TryGetValue(itemId, out item))
			{
				throw new ArgumentException("Store: no item with id '" + itemId + "' (is the store initialized?)");
			}
			return item;
		}
	}

	public static class StoreInventory
	{
		private static Dictionary<string, int> balances = new Dictionary<string, int>();
		private static List<string> pendingMarketPurchases = new List<string>();

		internal static void Clear()
		{
			balances.Clear();
			pendingMarketPurchases.Clear();
		}

		internal static bool RemovePending(string itemId)
		{
			return pendingMarketPurchases.Remove(itemId);
		}

		public static int GetItemBalance(string itemId)
		{
			StoreInfo.GetItemByItemId(itemId);
			int balance;
			if (balances.TryGetValue(itemId, out balance))
			{
				return balance;
			}
			return 0;
		}

		/// <summary>Adds amount of the item; a currency pack adds amount times its currency instead.</summary>
		public static void GiveItem(string itemId, int amount)
		{
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null)
			{
				ChangeBalance(pack.CurrencyItemId, pack.CurrencyAmount * amount);
			}
			else
			{
				ChangeBalance(itemId, amount);
			}
		}

		/// <summary>Takes amount of the item (a pack: amount times its currency). A balance never goes below 0.</summary>
		public static void TakeItem(string itemId, int amount)
		{
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null)
			{
				ChangeBalance(pack.CurrencyItemId, -pack.CurrencyAmount * amount);
			}
			else
			{
				ChangeBalance(itemId, -amount);
			}
		}

		/// <summary>
		/// Buys one of the item. Paid with a currency: taken and given at once when the balance covers the price.
		/// Paid in the market: the purchase goes unpaid, nothing is added, and it stays pending (see
		/// SoomlaStore.CompleteMarketPurchase, test-only).
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (item == null || item.PurchaseType == null)
			{
				UnityEngine.Debug.Log("Store: " + itemId + " is not for sale.");
				return;
			}
			PurchaseWithVirtualItem withItem = item.PurchaseType as PurchaseWithVirtualItem;
			if (withItem != null)
			{
				if (GetItemBalance(withItem.TargetItemId) < withItem.Amount)
				{
					UnityEngine.Debug.Log("Store: not enough " + withItem.TargetItemId + " to buy " + itemId + ".");
					return;
				}
				TakeItem(withItem.TargetItemId, withItem.Amount);
				GiveItem(itemId, 1);
				return;
			}
			pendingMarketPurchases.Add(itemId);
			UnityEngine.Debug.Log("Store: market purchase of " + itemId + " went unpaid; nothing was added.");
		}

		private static void ChangeBalance(string itemId, int change)
		{
			int balance = GetItemBalance(itemId) + change;
			if (balance < 0)
			{
				balance = 0;
			}
			balances[itemId] = balance;
		}
	}
}
