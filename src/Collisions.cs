/*
 * Runs on the player object alongside its GameManager and reacts to what the player touches.
 * Hitting a tagged tree plays its leaf particles, and hitting a customer plays that customer's hit
 * animation. Staying in a cool zone raises ColdLevel every 0.1 s. Stopping inside a delivery zone
 * either pays out by ColdLevel tier or shows a rejection note. Payouts add to the TodaySale player
 * preference and show a floating amount that hides itself after 2 s.
 */
using UnityEngine;


public class Collisions : MonoBehaviour {
	
	public GUIText NoteText;
	public GUIText MoneyFloat;
	public GUIText GreetText;
	private Vector2 MoneyPos;
	private Vector2 GreetPos ;
	// Use this for initialization
	void Start () {
		NoteText=GameObject.Find("NoteText").guiText;
		MoneyFloat=GameObject.Find("MoneyFloat").guiText;
		GreetText=GameObject.Find("GreetText").guiText;
		MoneyPos=MoneyFloat.transform.position;
		GreetPos=GreetText.transform.position;
		// Font size scales with screen width, so a 1000 px wide screen gives size 30.
		NoteText.fontSize=Mathf.RoundToInt (Screen.width*0.03f);
		MoneyFloat.fontSize=Mathf.RoundToInt (Screen.width*0.03f);
		// TodaySale starts at zero each time this component starts, and each delivery tier adds to
		// it.
		PlayerPrefs.SetInt("TodaySale",0); 
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Runs every 0.1 s while inside a cool zone and stops rising at 100, so going from 40 to 100
	/// takes 60 calls, or 6 s.
	/// </summary>
	void CoolDown(){
	if (GetComponent<GameManager>().ColdLevel<100){GetComponent<GameManager>().ColdLevel++; GetComponent<GameManager>().CoolingDown.enabled=true;
		}
	}
	void OnCollisionEnter(Collision Other){
		Debug.Log(collider.transform.name);
		if (Other.gameObject.tag=="Tree"&&Other.gameObject.GetComponentInChildren<ParticleSystem>()){
		ParticleSystem Leaves;
		Leaves=Other.gameObject.GetComponentInChildren<ParticleSystem>();
			Leaves.Play();
			Debug.Log("Falling Leaves");
		}
		
		if (Other.gameObject.tag=="Customer"){
			Deliver Delivery;
			// Deliver is read from the parent of the hit object, so a customer collider must sit
			// under the object that carries Deliver.
			Delivery=Other.transform.parent.GetComponent<Deliver>();
			Delivery.CycleHit();
		}
	}
	void OnTriggerEnter(Collider Other){
	if (Other.gameObject.tag=="CoolPoint"){
		Debug.Log ("Entered into Cool Zone");
		InvokeRepeating("CoolDown",0,0.1f);
		}
	}
	void OnTriggerExit(Collider Other){
		if (Other.gameObject.tag=="CoolPoint"){
		// Leaving the zone stops the repeating increments and hides the cooling indicator.
		CancelInvoke ("CoolDown");
			Debug.Log ("Exited From Cool Zone");
		GameManager gameMan=GetComponent<GameManager>();
		gameMan.CoolingDown.enabled=false; 
		}
	}
	 void OnTriggerStay(Collider Other){
	if (Other.gameObject.tag=="DeliverPoint"){
			// OnTriggerStay fires on every physics step inside the zone, so a player who slows
			// below 2 units per second later, while still inside, still gets a delivery.
			if (gameObject.rigidbody.velocity.magnitude<2){
			Debug.Log ("Deliver"+Other.gameObject.name);
			Deliver Del;
			Del=Other.gameObject.GetComponent<Deliver>();

				// ColdLevel 81 pays 100, 80 pays 80, 50 pays 50, and 40 or below is rejected.
				if (GetComponent<GameManager>().ColdLevel>40){
					// Because the trigger keeps firing while the player stays, this flag limits
					// payment to one per delivery point.
					if (!Del.Delivered){
					Del.Delivered=true;
					GetComponent<GameManager>().SalesFinihed++; 
					if (GetComponent<GameManager>().ColdLevel >80){
						PlayerPrefs.SetInt("TodaySale",PlayerPrefs.GetInt("TodaySale")+100); 
							MoneyFloat.text="+100$"; 
							GreetText.text="WOW";
							MoneyFloat.enabled=true;
							Invoke ("HideFloatMoney",2f);
							ParticleSystem Par;
							Par=GameObject.Find("SuperPart").particleSystem;
							Par.Play ();

					}
					else if (GetComponent<GameManager>().ColdLevel >50){
							PlayerPrefs.SetInt("TodaySale",PlayerPrefs.GetInt("TodaySale")+80);
							MoneyFloat.text="+80$";
							GreetText.text="WOW";
							MoneyFloat.enabled=true;
							Invoke ("HideFloatMoney",2f);
						ParticleSystem Par;
						Par=GameObject.Find("WowPart").particleSystem;
						Par.Play();
					}
					else{
							PlayerPrefs.SetInt("TodaySale",PlayerPrefs.GetInt("TodaySale")+50); 
							MoneyFloat.text="+50$";
							MoneyFloat.enabled=true;
							Invoke ("HideFloatMoney",2f);
							ParticleSystem Par;
							Par=GameObject.Find("NotBadPart").particleSystem;
							Par.Play ();
					}
					
					
					
					
					
					
					}
					
				}
				
				else {
					// The visible note acts as a guard, so Reject and the note run at most once
					// per 2 s while the player lingers.
					if (!NoteText.enabled){
					NoteText.text="Ice cream already melted";
							NoteText.enabled=true;
							Del.Reject();
							Invoke ("HideNote",2f);
					
					}

				}
			}
		}
	}


	
	/// <summary>
	/// Invoked 2 s after a rejection note appears.
	/// </summary>
	void HideNote(){
		NoteText.enabled=false;

	}
	void HideFloatMoney(){
		MoneyFloat.enabled=false;
		
	}
	
}
