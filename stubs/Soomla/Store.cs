// Stand-in for the missing part of the store SDK (Soomla.Store), beside src/Soomla/Store/.
// The local inventory is real: the catalogue comes from SoomlaStore.Initialize, balances are kept
// in PlayerPrefs under each item id, and giving, taking and buying with the virtual currency change
// them and raise StoreEvents. A market purchase (real money) answers unpaid: it starts and is
// cancelled. Only a test's own call to SoomlaStore.MarkMarketPurchasePaid completes one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public class JSONObject
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string name, string value) => fields[name] = value;
		public string this[string name] => fields.TryGetValue(name, out string v) ? v : string.Empty;
	}
}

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

	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ID;

		public string ItemId => ID;

		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ID = itemId; }
		protected VirtualItem(JSONObject json) : this(json["name"], json["description"], json["itemId"]) { }

		public virtual JSONObject toJSONObject()
		{
			var json = new JSONObject();
			json.AddField("name", Name);
			json.AddField("description", Description);
			json.AddField("itemId", ID);
			return json;
		}

		public abstract int Give(int amount, bool notify);
		public abstract int Take(int amount, bool notify);
		public abstract int ResetBalance(int balance, bool notify);
		public abstract int GetBalance();
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			purchaseType.AssociatedItem = this;
		}

		public void Buy(string payload) => PurchaseType.Buy(payload);
	}

	/// <summary>A good whose balance is kept under its id; a lifetime good is owned once.</summary>
	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }

		protected virtual int Limit => int.MaxValue;

		public override int Give(int amount, bool notify) => ResetBalance(GetBalance() + amount, notify);
		public override int Take(int amount, bool notify) => ResetBalance(GetBalance() - amount, notify);
		public override int GetBalance() => PlayerPrefs.GetInt(ID);

		public override int ResetBalance(int balance, bool notify)
		{
			PlayerPrefs.SetInt(ID, Math.Max(0, Math.Min(Limit, balance)));
			return GetBalance();
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }

		protected override int Limit => 1;
	}

	public class VirtualCurrencyPack { }

	public class VirtualCategory { }

	public static class VirtualCurrencyStorage
	{
		public static int GetBalance(VirtualCurrency vc) => PlayerPrefs.GetInt(vc.ID);
		public static int Add(VirtualCurrency vc, int amount, bool notify) => SetBalance(vc, GetBalance(vc) + amount, notify);
		public static int Remove(VirtualCurrency vc, int amount, bool notify) => SetBalance(vc, Math.Max(0, GetBalance(vc) - amount), notify);

		public static int SetBalance(VirtualCurrency vc, int balance, bool notify)
		{
			int before = GetBalance(vc);
			PlayerPrefs.SetInt(vc.ID, balance);
			StoreEvents.OnCurrencyBalanceChanged(vc, balance, balance - before);
			return balance;
		}
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		readonly string targetItemId;
		readonly int amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount) { this.targetItemId = targetItemId; this.amount = amount; }

		public override bool CanAfford() => StoreInventory.GetItemBalance(targetItemId) >= amount;
		public override string GetPrice() => amount.ToString();

		public override void Buy(string payload)
		{
			if (AssociatedItem is LifetimeVG && AssociatedItem.GetBalance() > 0) return;
			StoreEvents.OnItemPurchaseStarted(AssociatedItem);
			if (!CanAfford()) throw new InvalidOperationException("Not enough " + targetItemId + " to buy " + AssociatedItem.ID);
			StoreInventory.TakeItem(targetItemId, amount);
			AssociatedItem.Give(1, true);
			StoreEvents.OnItemPurchased(AssociatedItem, payload);
		}
	}

	public class PurchaseWithMarket : PurchaseType
	{
		readonly string productId;
		readonly double price;

		public PurchaseWithMarket(string productId, double price) { this.productId = productId; this.price = price; }

		public override bool CanAfford() => true;
		public override string GetPrice() => price.ToString("0.00");

		public override void Buy(string payload)
		{
			StoreEvents.OnItemPurchaseStarted(AssociatedItem);
			Debug.Log("Store: market purchase of " + productId + " not paid");
			StoreEvents.OnMarketPurchaseCancelled(AssociatedItem);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			if (!(SoomlaStore.Item(itemId) is PurchasableVirtualItem item)) throw new InvalidOperationException(itemId + " cannot be bought");
			item.Buy(string.Empty);
		}

		public static void GiveItem(string itemId, int amount) => SoomlaStore.Item(itemId).Give(amount, true);
		public static void TakeItem(string itemId, int amount) => SoomlaStore.Item(itemId).Take(amount, true);
		public static int GetItemBalance(string itemId) => SoomlaStore.Item(itemId).GetBalance();
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<int> OnUnexpectedStoreError = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
	}

	public static class SoomlaStore
	{
		static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static bool Initialized { get; private set; }

		public static void Initialize(IStoreAssets assets)
		{
			foreach (VirtualCurrency vc in assets.GetCurrencies()) items[vc.ItemId] = vc;
			foreach (VirtualGood good in assets.GetGoods()) items[good.ItemId] = good;
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>Nothing was bought with money here, so a restore finds nothing to restore.</summary>
		public static void RestoreTransactions()
		{
			StoreEvents.OnRestoreTransactionsStarted();
			StoreEvents.OnRestoreTransactionsFinished(true);
		}

		/// <summary>For the tests only: completes a market purchase as if it had been paid.</summary>
		public static void MarkMarketPurchasePaid(string itemId)
		{
			var item = (PurchasableVirtualItem)Item(itemId);
			item.Give(1, true);
			StoreEvents.OnItemPurchased(item, string.Empty);
		}

		/// <summary>Forgets the catalogue and every listener, as a new start of the program would (for the tests).</summary>
		public static void Reset()
		{
			items.Clear();
			Initialized = false;
			StoreEvents.OnSoomlaStoreInitialized = delegate { };
			StoreEvents.OnItemPurchaseStarted = delegate { };
			StoreEvents.OnItemPurchased = delegate { };
			StoreEvents.OnMarketPurchaseCancelled = delegate { };
			StoreEvents.OnUnexpectedStoreError = delegate { };
			StoreEvents.OnRestoreTransactionsStarted = delegate { };
			StoreEvents.OnRestoreTransactionsFinished = delegate { };
			StoreEvents.OnCurrencyBalanceChanged = delegate { };
		}

		internal static VirtualItem Item(string itemId)
		{
			if (!Initialized || !items.TryGetValue(itemId, out VirtualItem item)) throw new KeyNotFoundException("No store item " + itemId);
			return item;
		}
	}
}
