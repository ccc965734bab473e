// Plain stand-in for the Soomla store SDK (not Soomla): the virtual goods, real balances kept in memory for the run,
// and a billing stand-in for the market that answers unpaid; only the tests may set it to paid.
using System;
using System.Collections.Generic;
using UnityEngine;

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

public abstract class VirtualItem
{
	public readonly string Name, Description, ItemId;

	protected VirtualItem (string name, string description, string itemId)
	{
		Name = name;
		Description = description;
		ItemId = itemId;
	}

	public int GetBalance () => StoreInventory.GetItemBalance (ItemId);
}

public abstract class PurchasableVirtualItem : VirtualItem
{
	public readonly PurchaseWithMarket PurchaseType;

	protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId)
	{
		PurchaseType = purchaseType;
	}
}

public abstract class VirtualGood : PurchasableVirtualItem
{
	protected VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
	{
	}
}

public class LifetimeVG : VirtualGood
{
	public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType)
	{
	}
}

public class VirtualCurrency
{
}

public class VirtualCurrencyPack
{
}

public class VirtualCategory
{
}

public class PurchaseWithMarket
{
	internal static bool paid;
	public readonly string ProductId;
	public readonly double Price;

	public PurchaseWithMarket (string productId, double price)
	{
		ProductId = productId;
		Price = price;
	}

	internal void Buy (PurchasableVirtualItem item)
	{
		if (!paid) {
			Debug.Log ("Market: " + ProductId + " was not paid");
			return;
		}
		StoreInventory.GiveItem (item.ItemId, 1);
		StoreEvents.OnMarketPurchase?.Invoke (item, "", new Dictionary<string, string> ());
		StoreEvents.OnItemPurchased?.Invoke (item, "");
	}
}

public static class SoomlaStore
{
	public static bool Initialized { get; private set; }

	public static void Initialize (IStoreAssets assets)
	{
		// Only the goods are registered here; currencies, packs and categories are skipped, unlike
		// Soomla, which registers all of the assets.
		foreach (var good in assets.GetGoods ())
			StoreInfo.items [good.ItemId] = good;
		Initialized = true;
	}
}

public static class StoreInfo
{
	internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem> ();

	public static VirtualItem GetItemByItemId (string itemId) => items [itemId];
}

public static class StoreInventory
{
	internal static readonly Dictionary<string, int> balances = new Dictionary<string, int> ();

	public static int GetItemBalance (string itemId) => balances.GetValueOrDefault (itemId);

	public static void GiveItem (string itemId, int amount)
	{
		balances [itemId] = GetItemBalance (itemId) + amount;
	}

	public static void BuyItem (string itemId)
	{
		var item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId (itemId);
		item.PurchaseType.Buy (item);
	}
}

public static class StoreEvents
{
	public static Action<PurchasableVirtualItem, string> OnItemPurchased;
	public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
}
}
