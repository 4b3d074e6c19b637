/*
 * Gives scene-wide access to the store key and product ids, and receives each purchase after its
 * consumption succeeds so its product id can be matched against those ids.
 */
using UnityEngine;

public class OBMENOInApps : MonoBehaviour {
	public string[] allSkus;
	public string key;

	
	private static OBMENOInApps _instance;
	
	//made with global here: other scripts can call/read or write this value
	public static OBMENOInApps Instance
   	{
        get
		{
          	 // If the scene has no instance, the lookup finds nothing and each later access
          	 // searches again.
          	 if (_instance == null)
			 {
            	_instance = GameObject.FindObjectOfType<OBMENOInApps>();
          	 }
          	 return _instance;
      	}
   	}

	
	// Use this for initialization
	void Start () {
	}
	
	
	
	/***************** InApps ********************/
	public void purchaseSucessEvent(GooglePurchase purchase)
	{
		Debug.Log( "Purchased successfully" );
		
		// Products are matched by their position in allSkus, so the inspector order decides which
		// branch runs.
		if(purchase.productId == allSkus[0])
		{	
		}
		else if(purchase.productId == allSkus[1])
		{
		}
		else if(purchase.productId == allSkus[2])
		{
		}
		else if(purchase.productId == allSkus[3])
		{	
		}
		else if(purchase.productId == allSkus[4])
		{
		}	
		else if(purchase.productId == allSkus[5])
		{	
		}
	}
}
