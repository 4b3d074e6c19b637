/*
 * Picks one random customer model for a delivery point and shows only that one. While the player
 * is within 25 units and nothing is delivered yet, that customer plays Call and turns to face the
 * player. Once Delivered is set, it plays Appreciate once. After 0.6 s it spawns coin particles
 * and sound, then deactivates the whole point.
 */
using UnityEngine;

public class Deliver : MonoBehaviour {
	public bool Delivered;
	public bool TriggerDelivery;
	public GameObject Customer;
	private GameObject Player;
	private Vector3 LookAt;
	public GameObject[] Customers;
	private int CustRandomizer;
	// Use this for initialization
	void Start () {
		// TriggerDelivery makes the appreciate sequence in Update run only once.
		TriggerDelivery=true;
		Delivered=false;
		Player=GameObject.Find("Player"); 
		for (int i=0;i < Customers.Length; i++){
				Customers[i].SetActive(false);
	}
		// The integer Random.Range excludes its upper bound, so the index is always a valid slot
		// when Customers is not empty.
		CustRandomizer=Random.Range(0,Customers.Length);
		for (int i=0;i < Customers.Length; i++){
			if (i==CustRandomizer){
				Customers[i].SetActive(true);
				Customer=Customers[i];
	}
}
	}
	
	// Update is called once per frame
	void Update () {
		if (Vector3.Distance(transform.position, Player.transform.position)<25&&!Delivered&&!Customer.animation.IsPlaying("Reject")&&!Customer.animation.IsPlaying("CycleHit")){
			Customer.animation.Play("Call");
			// Using the customer's own height turns it only around the vertical axis.
			LookAt=new Vector3(Player.transform.position.x,Customer.transform.position.y,Player.transform.position.z);
			Customer.transform.LookAt(LookAt);
		}

		// Waits until the CycleHit animation has finished.
		if (Delivered&&TriggerDelivery&&!Customer.animation.IsPlaying("CycleHit")){
			Invoke ("ImDone",0.6f);
			Customer.animation.Play("Appreciate");
			TriggerDelivery=false;
		}
	}
	
	void ImDone(){
		GameObject CoinPar = Resources.Load("CoinPart") as GameObject ;   
		GameObject ClonePar = Instantiate(CoinPar, Customer.transform.position,Customer.transform.rotation) as GameObject;
		AudioSource.PlayClipAtPoint( Resources.Load ("COINS") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
		// The coin clone is destroyed after 0.5 s, and deactivating this object stops Update from
		// running again.
		Destroy(ClonePar,0.5f);
		gameObject.SetActive (false);
		
	}
	public void CycleHit(){
		Customer.animation.Play ("CycleHit");
	}
	public void Reject(){

		Customer.animation.Play ("Reject");
	}
	
	
}
