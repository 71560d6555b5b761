// Stand-in for the SOOMLA Store plug-in: the game's virtual economy with real balances kept in a file on this machine,
// purchases with virtual items, and an app store that is not here, so it answers every market purchase "unpaid"
// (cancelled) unless a test's own call pays for it (not the real SDK). As from a real store, purchase answers come on a
// later frame (through the engine's frame loop), not inside Buy.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualCategory
	{
	}

	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId) : base("Not enough balance of " + itemId)
		{
		}
	}

	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<bool> OnRestoreTransactionsFinished;
	}

	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ID;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ID = itemId;
		}

		public string ItemId
		{
			get { return ID; }
		}

		public int GetBalance()
		{
			return SoomlaStore.GetBalance(ID);
		}

		/// <summary>
		/// Give and Take save the new balance, raise the balance-changed event and return the new balance.
		/// </summary>
		public virtual int Give(int amount)
		{
			return SoomlaStore.SetBalance(this, GetBalance() + amount);
		}

		public int Take(int amount)
		{
			return SoomlaStore.SetBalance(this, GetBalance() - amount);
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
		{
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			purchaseType.AssociatedItem = this;
		}

		public void Buy(string payload)
		{
			PurchaseType.Buy(payload);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// Owned once: its balance is at most 1.
	/// </summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUsePackVG : VirtualGood
	{
		public SingleUsePackVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// Giving a pack gives CurrencyAmount of its currency per pack.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		public override int Give(int amount)
		{
			return StoreInfo.items[CurrencyItemId].Give(amount * CurrencyAmount);
		}
	}

	public abstract class PurchaseType
	{
		public PurchasableVirtualItem AssociatedItem;

		public abstract string GetPrice();

		internal abstract void Buy(string payload);
	}

	/// <summary>
	/// Paid in another virtual item (a currency) of this store.
	/// </summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public override string GetPrice()
		{
			return Amount.ToString(CultureInfo.InvariantCulture);
		}

		internal override void Buy(string payload)
		{
			VirtualItem target = StoreInfo.items[TargetItemId];
			if (target.GetBalance() < Amount)
			{
				throw new InsufficientFundsException(TargetItemId);
			}
			target.Take(Amount);
			AssociatedItem.Give(1);
			SoomlaStore.Later(() => { if (StoreEvents.OnItemPurchased != null) StoreEvents.OnItemPurchased(AssociatedItem, payload); });
		}
	}

	/// <summary>
	/// Paid with real money through the app store, which is not here: the purchase is cancelled unless
	/// SoomlaStore.TestPayNextMarketPurchase was set by a test.
	/// </summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId, price);
		}

		/// <summary>
		/// The price as invariant-culture text, e.g. "0.99".
		/// </summary>
		public override string GetPrice()
		{
			return MarketItem.Price.ToString("0.00", CultureInfo.InvariantCulture);
		}

		internal override void Buy(string payload)
		{
			bool paid = SoomlaStore.TestPayNextMarketPurchase;
			SoomlaStore.TestPayNextMarketPurchase = false;
			SoomlaStore.Later(() => {
				if (!paid)
				{
					if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(AssociatedItem);
					return;
				}
				AssociatedItem.Give(1);
				if (StoreEvents.OnMarketPurchase != null) StoreEvents.OnMarketPurchase(AssociatedItem, payload, new Dictionary<string, string>());
				if (StoreEvents.OnItemPurchased != null) StoreEvents.OnItemPurchased(AssociatedItem, payload);
			});
		}
	}

	public class MarketItem
	{
		public string MarketPriceAndCurrency;
		public string MarketCurrencyCode = "USD";
		internal string ProductId;
		internal double Price;

		internal MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
			MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The items that SoomlaStore.Initialize registered, by item id.
	/// </summary>
	public static class StoreInfo
	{
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		/// <summary>
		/// Null when no registered item is sold in the market under this product id.
		/// </summary>
		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			foreach (VirtualItem item in items.Values)
			{
				PurchasableVirtualItem pvi = item as PurchasableVirtualItem;
				if (pvi != null && pvi.PurchaseType is PurchaseWithMarket && ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId == productId)
				{
					return pvi;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Keeps the balances, by item id, in store_balances.json under Application.persistentDataPath, written on
	/// every change and read by Initialize.
	/// </summary>
	public static class SoomlaStore
	{
		static Dictionary<string, int> balances = new Dictionary<string, int>();

		/// <summary>
		/// Test hook: when a test sets it, the next market purchase is answered "paid" (the item is given and
		/// OnMarketPurchase and OnItemPurchased are raised); that purchase clears it again.
		/// </summary>
		public static bool TestPayNextMarketPurchase;

		static string BalancesFile
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "store_balances.json"); }
		}

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.items.Clear();
			List<VirtualItem> all = new List<VirtualItem>(storeAssets.GetCurrencies());
			all.AddRange(storeAssets.GetGoods());
			all.AddRange(storeAssets.GetCurrencyPacks());
			foreach (VirtualItem item in all)
			{
				StoreInfo.items[item.ID] = item;
			}
			balances = File.Exists(BalancesFile) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(BalancesFile)) : new Dictionary<string, int>();
		}

		/// <summary>
		/// The app store stand-in has nothing to restore: it reports success and changes nothing.
		/// </summary>
		public static void RestoreTransactions()
		{
			if (StoreEvents.OnRestoreTransactionsFinished != null) StoreEvents.OnRestoreTransactionsFinished(true);
		}

		/// <summary>
		/// Runs a purchase's answer on the scheduler of the code that bought (the engine's frame loop), after Buy has returned.
		/// </summary>
		internal static void Later(Action answer)
		{
			Task.Factory.StartNew(answer, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Current);
		}

		internal static int GetBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		internal static int SetBalance(VirtualItem item, int balance)
		{
			balance = Math.Max(0, item is LifetimeVG ? Math.Min(1, balance) : balance);
			int added = balance - GetBalance(item.ID);
			balances[item.ID] = balance;
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllText(BalancesFile, JsonSerializer.Serialize(balances));
			if (item is VirtualCurrency && StoreEvents.OnCurrencyBalanceChanged != null)
			{
				StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)item, balance, added);
			}
			else if (item is VirtualGood && StoreEvents.OnGoodBalanceChanged != null)
			{
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, added);
			}
			return balance;
		}
	}
}
