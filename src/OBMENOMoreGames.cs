/*
 * Connects Unity to the Java class com.bribevia.moregames.webViewClass for the more-games web
 * view, the exit page, sharing, rating, promo and toast dialogs, and also controls the GPlus
 * button. Each call opens a short-lived AndroidJavaClass handle inside a using block.
 * IsMoreGamesShowing and IsExitShowing track the web view. Update reads them when Escape is
 * pressed, and unityhideWebView clears them.
 */
using UnityEngine;

public class OBMENOMoreGames : MonoBehaviour {

	[HideInInspector]
	public bool IsMoreGamesShowing;
	[HideInInspector]
	public bool IsExitShowing;
	[HideInInspector]
	public string MoreGamesURL;
	[HideInInspector]
	public string ExitPageURL;
	[HideInInspector]
	public string GameObjName;

	// Use this for initialization
	void Start () 
	{	
	}
	
	/// <summary>
	/// Reads the static Java field mContext and calls its instance method setupViewStatic. Both
	/// Java references are disposed when the using blocks end.
	/// </summary>
	public void AndroidCallNonStatic()
	{
		using (AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
		{	
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("mContext"))
			{
				jo.Call ("setupViewStatic");
			}
		}
	}

	/// <summary>
	/// Leaves IsMoreGamesShowing unchanged, and Update reads that flag to decide what Escape does.
	/// </summary>
	public void AndroidCallStatic()
	{
		using (AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
		{	
			jc.CallStatic("showWebView" , MoreGamesURL, AdIDs.GamePackageName); 
		}
	}

	void OnGUI()
	{
	}
	
	public void ShowMoreGames()
	{
		string url = "market://search?q=pub:{0}";
		string str = string.Format(url , OBMENOAdsManager.Instance.PublisherName );
		Application.OpenURL(str);
	}

	public void Share()
	{
		using (AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
		{	
			jc.CallStatic("nativeshare" , AdIDs.GameUrl , AdIDs.GameName + "\n" + AdIDs.Description); 
		}
	}

	public void ShowRatePopup()
	{
		Debug.Log ("Showing Rate popup");
		using (AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
		{	
			jc.CallStatic("showRatePopup" , AdIDs.GameName ); 
		}
	}

	/// <summary>
	/// PromoCallBack is defined on OBMENOAdsManager, whose Awake sets GameObjName to its own
	/// object's name.
	/// </summary>
	public void ShowPromoPopup(string Description)
	{
		Debug.Log ("Showing Rate popup");
		using (AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
		{	
			jc.CallStatic("showPromo" , AdIDs.GameName, GameObjName ,"PromoCallBack" ,  Description); 
		}
	}


	public void ShowToast(string message)
	{
		Debug.Log ("Showing Rate popup");
		using (AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
		{	
			jc.CallStatic("showToastMessage", message); 
		}
	}
	void unityhideWebView(string str)
	{
		print ("---unityhidewebview---");
		IsMoreGamesShowing = false;
		IsExitShowing = false;
	}
	/// <summary>
	/// Hides the GPlus button after 2 s and shows it again at 2.5 s, both by string-named Invoke.
	/// </summary>
	void unityhideGplus(string str)
	{
		print ("---unity hide gplus---");
		Invoke("HideGplus",2f);
		Invoke("ShowGplus",2.5f);
	}
	
	public void ShowGplus()
	{	
		GPlus.Instance.Show ();
	}
	
	public void HideGplus()
	{
		GPlus.Instance.Hide ();
	}

	/// <summary>
	/// Escape works as a three-way toggle. If more games is showing, it is hidden; otherwise, if
	/// the exit page is showing, it is hidden; otherwise the exit page opens. From a closed view,
	/// the first Escape opens ExitPageURL and the second closes it.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			print ("---pluginTest backSPace pressed");
			using(AndroidJavaClass jc =  new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
			{	
				if(IsMoreGamesShowing)
				{
					jc.CallStatic("hideWebView"); 
					IsMoreGamesShowing = false;
				}
				else if(IsExitShowing)
				{
					Debug.Log("Is Showing already.. hiding now");
					jc.CallStatic("hideWebView");
					IsExitShowing = false;
				}
				else
				{
					Debug.Log("Is hide already.. showing now");
					jc.CallStatic("showWebView" , ExitPageURL, AdIDs.GamePackageName); 
					IsExitShowing = true;
				}
			}
		}
	}
}
