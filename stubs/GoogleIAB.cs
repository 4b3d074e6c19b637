// Stand-in for the Google in-app billing plugin (a billing service, not rebuilt): a store that
// answers unpaid. Nothing is owned unless a test puts a purchase into owned; its events come on
// the next frame, as the native plugin's messages do.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "GooglePurchase " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string price = "";

	public override string ToString()
	{
		return "GoogleSkuInfo " + productId;
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	static bool initialized;
	public static List<GooglePurchase> owned = new List<GooglePurchase>();

	internal static void Reset()
	{
		initialized = false;
		owned.Clear();
		foreach (System.Reflection.FieldInfo field in typeof(GoogleIABManager).GetFields())
			field.SetValue(null, null);
	}

	public static void init(string publicKey)
	{
		initialized = !string.IsNullOrEmpty(publicKey);
		bool supported = initialized;
		Engine.nextFrame.Add(() =>
		{
			if (supported)
				GoogleIABManager.billingSupportedEvent?.Invoke();
			else
				GoogleIABManager.billingNotSupportedEvent?.Invoke("no public key");
		});
	}

	public static void queryInventory(string[] skus)
	{
		bool ready = initialized;
		List<GooglePurchase> purchases = new List<GooglePurchase>(owned);
		// Every requested sku comes back with an empty price, whereas Google Play's inventory
		// gives each product its listed price.
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>(Array.ConvertAll(skus, sku => new GoogleSkuInfo { productId = sku }));
		Engine.nextFrame.Add(() =>
		{
			if (ready)
				GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, infos);
			else
				GoogleIABManager.queryInventoryFailedEvent?.Invoke("billing is not initialized");
		});
	}

	public static void consumeProduct(string productId)
	{
		GooglePurchase purchase = owned.Find(p => p.productId == productId);
		owned.Remove(purchase);
		Engine.nextFrame.Add(() =>
		{
			if (purchase != null)
				GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
			else
				GoogleIABManager.consumePurchaseFailedEvent?.Invoke(productId + " is not owned");
		});
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			foreach (object item in (IEnumerable)obj)
				Debug.Log(item);
		}
	}
}
