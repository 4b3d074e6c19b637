using UnityEngine;
using System.Collections.Generic;

public class OBMENOInAppManager: MonoBehaviour {

	//keep the store product list
	//call store info after query inventory succeed;
	public static List<GoogleSkuInfo> storeProducts;

	void Start () {
		if(!string.IsNullOrEmpty(OBMENOInApps.Instance.key))
		{
			GoogleIAB.init(OBMENOInApps.Instance.key);
		}
		
		// Listen to all events for the purchase so that we can give the content to user
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		// consume event
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		//query inventory listing
		GoogleIAB.queryInventory(OBMENOInApps.Instance.allSkus);	
		
		print("InApp initialize the store");
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log("InApp billingSupportedEvent");
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log("InApp billingNotSupportedEvent: " + error );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "InApp purchased Item=" + purchase.productId );
		//consume the product is mandotary to let the user buy next time
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	
	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error+", response: "+response);

		GoogleIAB.queryInventory(OBMENOInApps.Instance.allSkus);
	}
	
	void queryInventoryFailedEvent( string error )
	{
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		//keep the items of the store
		storeProducts = skus;
		
	
		Debug.Log(string.Format("queryInventorySucceededEvent.=="));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		foreach( GooglePurchase gp in purchases )
		{
			Debug.Log( "InApp found owned Item Warning..###" + gp.productId );
            GoogleIAB.consumeProduct( gp.productId );
		}
		
		//show the store items for warning purpose now	
		foreach( GoogleSkuInfo sku in skus )
		{
			Debug.Log("InApp found items and price ="+ sku.price);
		}
		
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId );
		OBMENOInApps.Instance.purchaseSucessEvent(purchase);
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	

}
