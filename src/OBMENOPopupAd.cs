/*
 * Runs a popup with left and right promo icons and a more-games button, all seen through
 * PopupCamera. SetPositions applies the textures and places the two icons mirror-wise near the
 * camera's side edges. Update raycasts the first touch and opens the URL of whichever icon was
 * hit.
 */
using UnityEngine;

public class OBMENOPopupAd : MonoBehaviour {

	public Camera PopupCamera;
	public GameObject LeftIcon;
	public GameObject RightIcon;
	public GameObject MoreGames;

	[HideInInspector]
	public string LeftURL;
	[HideInInspector]
	public string RightURL;
	[HideInInspector]
	public string PublisherName;

	[HideInInspector]
	public Texture2D LeftIconTexture;
	[HideInInspector]
	public Texture2D RightIconTexture;
	[HideInInspector]
	public Texture2D MoreGamesIconTexture;

	Ray ray;
	RaycastHit hit;

	Vector3 touchPosition;
	
	[HideInInspector]
	public float offSet = 0.25f;
	
	float height;
	float width;
	string moreGamesURL = "market://details?id={0}";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Opening a link also needs GetMouseButtonDown(0) in the same frame, so it fires on the
		// frame the press begins, not on every frame a touch is held.
		if(Input.touchCount <= 0){return;}

			touchPosition = Input.GetTouch(0).position;

			ray = PopupCamera.ScreenPointToRay(touchPosition);

			if(Physics.Raycast(ray , out hit))
			{
				if(Input.GetMouseButtonDown(0))
				if(hit.collider.gameObject == LeftIcon)
				{
					Application.OpenURL(LeftURL);
				}
				else if(hit.collider.gameObject == RightIcon)
				{
					Application.OpenURL(RightURL);
				}
				else if(hit.collider.gameObject == MoreGames)
				{
					string url = string.Format(moreGamesURL , PublisherName);
					Debug.Log("URL : " + url);
					Application.OpenURL(url);
				}
			}
	}

	/// <summary>
	/// Height is twice orthographicSize, and width is height times aspect. For example, with size
	/// 5, aspect 0.5625, icon x scale 1 and offSet 0.25, x = 2.8125 - 0.5 - 0.25 = 2.0625.
	/// RightIcon goes to +2.0625 and LeftIcon to -2.0625, both keeping LeftIcon's original y and z,
	/// while MoreGames stays where it is.
	/// </summary>
	public void SetPositions()
	{			
		height = PopupCamera.orthographicSize*2;
		width = PopupCamera.aspect * height;

		if(LeftIconTexture != null)
		LeftIcon.renderer.material.mainTexture = LeftIconTexture;

		if(RightIconTexture != null)
		RightIcon.renderer.material.mainTexture = RightIconTexture;

		if(MoreGamesIconTexture != null)
		MoreGames.renderer.material.mainTexture = MoreGamesIconTexture;


			
		Vector3 pos = LeftIcon.transform.position;
		pos.x = width/2 - LeftIcon.transform.localScale.x/2 - offSet;
		RightIcon.transform.position = pos;
		pos.x *= -1;
		LeftIcon.transform.position = pos;
	}
}
