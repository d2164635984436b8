// Stand-in for the Soomla store (billing): the kinds of store items (currency, currency packs, goods), how
// each is paid for (in the market with real money, or with a virtual currency) and the assets interface a
// game hands to SoomlaStore.Initialize.
namespace Soomla.Store
{
	/// <summary>What the game gives to SoomlaStore.Initialize: every item the store knows.</summary>
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualGood[] GetGoods();
	}

	/// <summary>How an item is paid for.</summary>
	public abstract class PurchaseType
	{
	}

	/// <summary>Paid with real money in the market (the phone's store). Here a market purchase is never paid.</summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId { get; private set; }
		public double Price { get; private set; }

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	/// <summary>Paid with an amount of another store item (a virtual currency).</summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId { get; private set; }
		public int Amount { get; private set; }

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public abstract class VirtualItem
	{
		public string Name { get; private set; }
		public string Description { get; private set; }
		public string ItemId { get; private set; }

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		/// <summary>The balance the store holds of this item (always 0 for a currency pack).</summary>
		public int GetBalance()
		{
			return StoreInventory.GetItemBalance(ItemId);
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}

	/// <summary>An item that can be bought with StoreInventory.BuyItem.</summary>
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType { get; private set; }

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	/// <summary>A pack of currency: giving one pack adds CurrencyAmount of the currency. A pack has no balance.</summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount { get; private set; }
		public string CurrencyItemId { get; private set; }

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
			string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	/// <summary>A good the player owns some number of (a unit, the ad removal).</summary>
	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}
}
