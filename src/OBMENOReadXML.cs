/*
 * Fetches an XML config at startup and copies its values into fields that drive a menu ad, three
 * popups and the move to the next scene. It tries a remote URL, then a backup URL, then a bundled
 * Resources file. LoadXMLData is the coroutine entry point and always ends in readDataToVariables,
 * which reads this game's entry, starts the icon downloads through ReadPopupData, and then either
 * shows a full-screen menu ad or schedules AdIDs.NextLevel. The parsed document sits in the static
 * xmlDoc, which showMenuAd and LoadMarketURL read again later, so both need a completed load.
 * SaveAdDetails and GetAdDetails move the static AdIDs settings to and from an EditorDetails.xml
 * file, and MenuAdButtonHandler sends taps on the spawned ad back to the ads manager.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OBMENOReadXML : OBMENOMoreGames 
{
	[HideInInspector]
	public string AdmobXmlData 		= 	string.Empty;
	[HideInInspector]
	public string AppodealData 		= 	string.Empty;

	[HideInInspector]
	public string	CurrentIDInfo;
	[HideInInspector]
	public string	CurrentIDPopupInfo;
	[HideInInspector]
	public string	MenuAdImageURL;
	
	[HideInInspector]
	public bool IsMenuAdOn;
	[HideInInspector]
	public bool IsChartboostOn;
	[HideInInspector]
	public bool IsNoAdsButton;

	[HideInInspector]
	public Texture2D MenuAdTexture;
	[HideInInspector]
	public bool		CanShowAd		=	true;

	[HideInInspector]
	public Texture2D MoreGamesPopupTexture;
	[HideInInspector]
	public string MoreGamesPackageName;
	
	/// <summary>
	/// Each popup is replaced with a new object by ReadPopupData, so values set in the Inspector
	/// are overwritten once the config has been read.
	/// </summary>
	public AdDetails MenuPopup;
	public AdDetails LevelFailPopup;
	public AdDetails LevelCompletePopup;
	/// <summary>
	/// Static, so every instance shares one document. Each later load replaces it outright.
	/// </summary>
	internal static XmlDocument xmlDoc;
	/// <summary>
	/// Set only after the menu ad image downloads, so a second showMenuAd call after a success
	/// returns at once.
	/// </summary>
	bool isMenuAdShown = false;
	[HideInInspector]
	public string PublisherName		=	"Sample+Play+Studio";
	[HideInInspector]
	public string PromoCode			=   "PROMO2015";


	/// <summary>
	/// Coroutine entry point, started by the caller. Network and parse failures take the same
	/// fallback path because both leave a non-null error string.
	/// </summary>
	public IEnumerator LoadXMLData () 
	{
		// A zero-second wait still hands control back for at least one frame before any request
		// starts.
		yield return new WaitForSeconds(0);

		if(IsInternetAvailable())
		{
			WWW www = new WWW (AdIDs.XML_Url);
			yield return www;
			string error = www.error;
			if(error == null)
			{
				xmlDoc = new XmlDocument();
				// With no resolver, the parser does not fetch external resources such as DTDs
				// referenced by the downloaded text.
				xmlDoc.XmlResolver = null;
				// A parse failure is turned into the error string, so malformed text falls through
				// to the backup URL just as a network error does.
				try { xmlDoc.LoadXml(www.text); } catch(XmlException ex) { error = ex.Message; }  // load the file.
			}	
			if(error != null)	//backup url
			{
				www = new WWW (AdIDs.Backup_XML_Url);
				yield return www;
				error = www.error;
				if(error == null)
				{
					xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					try { xmlDoc.LoadXml(www.text); } catch(XmlException ex) { error = ex.Message; }
				}
				// The local file is read only when both URLs fail, whether through a network error
				// or through bad XML.
				if(error != null)				//Load to local xml
				{
					LoadLocalXML();
				}

			}
		}
		else		//Load to local xml
		{
			LoadLocalXML();
		}

		// This runs on every path, including after a failed local load, so each reader below
		// depends on xmlDoc holding the expected nodes.
		readDataToVariables();
	}

	void readDataToVariables()
	{
		// The node name is "g" followed by the numeric ID; for example, Xml_ID 7 selects
		// gameconfigs/g7. Only the first match is used.
		CurrentIDInfo   	= xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("st").Value;
		CurrentIDPopupInfo  = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupst").Value;
		PublisherName		= xmlDoc.SelectNodes("gameconfigs/publisher")[0].Attributes.GetNamedItem("name").Value;
		MoreGamesPackageName = xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("url").Value;
		// Promo is the only optional node read here. Without it, PromoCode keeps its field
		// default.
		if(xmlDoc.SelectNodes("gameconfigs/Promo").Count > 0)
		{
			PromoCode			= xmlDoc.SelectNodes("gameconfigs/Promo")[0].Attributes.GetNamedItem("code").Value;
		}
		
		Debug.Log("current id info : "+CurrentIDInfo+" :: "+PromoCode);
		// The st attribute is split on underscores and needs at least four parts. For example,
		// "1_a_b_0" sets IsMenuAdOn, stores "a" and "b" as raw strings, and leaves IsNoAdsButton
		// as it was. Only the exact value "1" sets a flag, and nothing here resets a flag to
		// false.
		string[] strarr 		= 	CurrentIDInfo.Split('_');

		if(strarr[0] == "1" )		//Menu Ad Info
		{
			BribeviaDebug.Log("Menu Ad true");
			IsMenuAdOn  = true;
		}

		AppodealData = strarr[1];
		AdmobXmlData = strarr[2];		

		if (strarr [3] == "1") {
			IsNoAdsButton = true;				
		}
		// Orientation chooses which node supplies the more-games and exit links: mg1 for portrait,
		// mg2 for landscape.
		if(AdIDs.IsPortraitGame)
		{
			MoreGamesURL	=	xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("linkto").Value;
			ExitPageURL		=	xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto").Value;
		}
		else
		{
			MoreGamesURL	=	xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("linkto").Value;
			ExitPageURL		=	xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("exitlinkto").Value;
		}
		ReadPopupData();


		// The menu ad is tried only while the device reports reachability. showMenuAd itself falls
		// back to loading the next level if its image download fails.
		if(IsMenuAdOn 	&&  IsInternetAvailable())
			StartCoroutine(showMenuAd());
		else
			StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));

		GPlus.Instance.Create();
	}

	/// <summary>
	/// All three popups read the same four attributes from their own nodes. Each then starts its
	/// own download coroutine, so the textures arrive later and stay null until they do, or stay
	/// null if a download fails.
	/// </summary>
	public void ReadPopupData()
	{
		MenuPopup				= new AdDetails();
		LevelCompletePopup 		= new AdDetails();
		LevelFailPopup			= new AdDetails();

		#region readmenu
		MenuPopup.LeftIconURL		=	xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		MenuPopup.RightIconURL		=	xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		
		MenuPopup.LeftIconTextureURL		=	xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		MenuPopup.RightIconTextureURL		=	xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
		StartCoroutine(saveMenuTextures());
		#endregion
		#region read success
		LevelCompletePopup.LeftIconURL		=	xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		LevelCompletePopup.RightIconURL		=	xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		
		LevelCompletePopup.LeftIconTextureURL		=	xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		LevelCompletePopup.RightIconTextureURL		=	xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
		StartCoroutine(saveLevelCompleteTextures());
		#endregion
		#region read fail
		LevelFailPopup.LeftIconURL		=	xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		LevelFailPopup.RightIconURL		=	xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		
		LevelFailPopup.LeftIconTextureURL		=	xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		LevelFailPopup.RightIconTextureURL		=	xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
		StartCoroutine(saveLevelFailTextures());
		#endregion

	}

	/// <summary>
	/// Left and right downloads run one after the other. A failed left icon leaves that texture
	/// unset but does not stop the right one.
	/// </summary>
	public IEnumerator saveMenuTextures()
	{
		WWW www 				= 	new WWW (MenuPopup.LeftIconTextureURL);
		yield return www;
		if(www.error == null)
		{
			MenuPopup.LeftIconTexture	=	www.texture;
		}
		www 					= 	new WWW (MenuPopup.RightIconTextureURL);
		yield return www;
		if(www.error == null)
		{
			MenuPopup.RightIconTexture	=	www.texture;
		}
	}

	public IEnumerator saveLevelCompleteTextures()
	{
		WWW www 				= 	new WWW (LevelCompletePopup.LeftIconTextureURL);
		yield return www;
		if(www.error == null)
		{
			LevelCompletePopup.LeftIconTexture	=	www.texture;
		}
		www 					= 	new WWW (LevelCompletePopup.RightIconTextureURL);
		yield return www;
		if(www.error == null)
		{
			LevelCompletePopup.RightIconTexture	=	www.texture;
		}
	}

	public IEnumerator saveLevelFailTextures()
	{
		WWW www 				= 	new WWW (LevelFailPopup.LeftIconTextureURL);
		yield return www;
		if(www.error == null)
		{
			LevelFailPopup.LeftIconTexture	=	www.texture;
		}
		www 					= 	new WWW (LevelFailPopup.RightIconTextureURL);
		yield return www;
		if(www.error == null)
		{
			LevelFailPopup.RightIconTexture	=	www.texture;
		}
	}

	/// <summary>
	/// Waits for the given time, then loads the scene named in AdIDs.NextLevel. Callers pass 0, 0.5
	/// or the configured load time.
	/// </summary>
	public IEnumerator LoadNextLevel(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		Application.LoadLevel(AdIDs.NextLevel);
	}

	/// <summary>
	/// The image comes from the mpad node: img1 for portrait games, img2 otherwise. On success the
	/// ad is built; on failure the scene moves on so startup does not stall on a missing image.
	/// </summary>
	IEnumerator showMenuAd()
	{
		if(isMenuAdShown)
			yield break;

		if(AdIDs.IsPortraitGame)
		{
			MenuAdImageURL	=	xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img1").Value;
		}
		else
		{
			MenuAdImageURL	=	xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img2").Value;
		}
		
		WWW www = new WWW (MenuAdImageURL);
		yield return www;
		if(www.error == null)
		{
			MenuAdTexture  = 	www.texture;
			isMenuAdShown =		true;
			createMenuAd();
		}
		else
		{
			StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
		}

	}

	/// <summary>
	/// The scene load is scheduled with zero delay before the store link opens, so the app has
	/// moved past the ad when the user returns.
	/// </summary>
	public void LoadMarketURL()
	{
		string url		= 	xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("linkto").Value;
		StartCoroutine(LoadNextLevel(0));
		Application.OpenURL(url);

	}
	
	/// <summary>
	/// The half-second delay lets the handler hide the ad before the scene changes.
	/// </summary>
	public void CloseMenuAd()
	{
		StartCoroutine(LoadNextLevel(0.5f));
	}

	/// <summary>
	/// Returns early if any MenuAdButtonHandler already exists, so the prefab is instantiated at
	/// most once.
	/// </summary>
	void createMenuAd()
	{
		if (FindObjectOfType<MenuAdButtonHandler>()) {
			return;
		}
		GameObject go	=	Instantiate(Resources.Load("Prefabs/MenuAd")) as GameObject;
		Renderer[] renderers	=	go.GetComponentsInChildren<Renderer>();

		// An orthographic view is 2 × orthographicSize tall and aspect times that wide. For
		// example, size 5 and aspect 1.6 give 16 × 10, so the first renderer is scaled to fill the
		// screen.
		float vert		=	Camera.main.orthographicSize * 2.0f;
		float horz		=	Camera.main.aspect * vert ;
		renderers[0].transform.localScale	=	new Vector3(horz, vert , 1.0f);
		renderers[0].material.mainTexture	=	MenuAdTexture;
		// The second renderer is moved so its x equals half the width minus its own x scale. With
		// a width of 16 and scale 1 that is x = 7, near the right edge. This relies on the order
		// GetComponentsInChildren returns.
		renderers[1].transform.position		=	new Vector3(horz/2 - renderers[1].transform.localScale.x,renderers[1].transform.position.y,renderers[1].transform.position.z);
	}



	/// <summary>
	/// Resources.Load takes a path without an extension, so a trailing ".xml" is stripped and
	/// written back to AdIDs. For example, "config.xml" becomes "config".
	/// </summary>
	void LoadLocalXML()
	{
		// Errors are logged and not rethrown. After a failure, xmlDoc is left as a fresh document
		// with no nodes.
		try
		{
			xmlDoc 			= 	new XmlDocument();
			if(AdIDs.Resources_XML_FileName.EndsWith(".xml"))
			{
				AdIDs.Resources_XML_FileName 	= AdIDs.Resources_XML_FileName.Substring(0,AdIDs.Resources_XML_FileName.Length - 4);
			}
			TextAsset textAsset = (TextAsset) Resources.Load (AdIDs.Resources_XML_FileName);
			xmlDoc.LoadXml(textAsset.text);
		}
		catch(XmlException ex)
		{
			BribeviaDebug.LogError("Bribevia XML reading error please check resources xml file name with the name you have given "+ex.Message);
		}
		catch(Exception ex)
		{
			BribeviaDebug.LogError("Exception "+ex.Message);
		}
	}


	#region ReadWriteXML
	/// <summary>
	/// Rewrites the EditorDetails.xml file under Assets/Resources with the current AdIDs values.
	/// Every matching node is overwritten, and a name with no node is skipped because its loop runs
	/// zero times.
	/// </summary>
	public static void SaveAdDetails()
	{
		string path				=	Application.dataPath + "/Resources/EditorDetails.xml";

		XmlDocument xmlDoc		= 	new XmlDocument();
		xmlDoc.Load(path);
		
		XmlNodeList testNodes	=	xmlDoc.SelectNodes("//adsetup/AdmobID");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.Admob_ID;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/AppodealKey");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.AppodealKey;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/XmlUrl");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.XML_Url;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/BackUpXmlUrl");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.Backup_XML_Url;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/LocalXmlFileName");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.Resources_XML_FileName;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/XmlID");
		foreach(XmlNode node in testNodes)
		{
			// Numbers and bools are stored with ToString so that GetAdDetails can read them back
			// with the matching Parse call; a bool is written as "True" or "False".
			node.InnerText		=	AdIDs.Xml_ID.ToString();
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/IsPortraitGame");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.IsPortraitGame.ToString();
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/NextLevel");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.NextLevel;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/LevelLoadTime");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.NextLevelLoadTime.ToString();
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/AdDelayTime");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.AdDelayTime.ToString();
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/ClientID");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.ClientID;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/LeaderBoardID");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.LeaderBoardID;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/MarketLink");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.GameUrl;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/GameName");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.GameName;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/GameCaption");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.GameCaption;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/GameIconURL");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.IconURL;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/GameDescription");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.Description;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/GamePackageName");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.GamePackageName;
		}
		testNodes				=	xmlDoc.SelectNodes("//adsetup/GoogleIABKey");
		foreach(XmlNode node in testNodes)
		{
			node.InnerText		=	AdIDs.GoogleIABKey;
		}

		xmlDoc.Save(path);
	}

	/// <summary>
	/// Reads the same file back through Resources, so it sees whatever copy was included in the
	/// build. Each node must exist, and the numeric and bool nodes must parse. Otherwise the call
	/// throws partway through, and the AdIDs fields already assigned keep their new values.
	/// </summary>
	public static void GetAdDetails()
	{
		XmlDocument xmlDoc		= 	new XmlDocument();

		string xmlData			=	((TextAsset) Resources.Load ("EditorDetails")).text;
		xmlDoc.LoadXml(xmlData);

		AdIDs.Admob_ID			=	xmlDoc.SelectNodes("adsetup/AdmobID")[0].InnerText;
		AdIDs.AppodealKey		=	xmlDoc.SelectNodes("adsetup/AppodealKey")[0].InnerText;
		AdIDs.XML_Url			=	xmlDoc.SelectNodes("adsetup/XmlUrl")[0].InnerText;
		AdIDs.Backup_XML_Url	=	xmlDoc.SelectNodes("adsetup/BackUpXmlUrl")[0].InnerText;
		AdIDs.Resources_XML_FileName =	xmlDoc.SelectNodes("adsetup/LocalXmlFileName")[0].InnerText;
		AdIDs.Xml_ID			=	int.Parse(xmlDoc.SelectNodes("adsetup/XmlID")[0].InnerText);
		AdIDs.IsPortraitGame	=	bool.Parse(xmlDoc.SelectNodes("adsetup/IsPortraitGame")[0].InnerText);
		AdIDs.NextLevel			=	xmlDoc.SelectNodes("adsetup/NextLevel")[0].InnerText;
		AdIDs.NextLevelLoadTime	=	float.Parse(xmlDoc.SelectNodes("adsetup/LevelLoadTime")[0].InnerText);
		AdIDs.AdDelayTime		=	float.Parse(xmlDoc.SelectNodes("adsetup/AdDelayTime")[0].InnerText);
		AdIDs.ClientID			=	xmlDoc.SelectNodes("adsetup/ClientID")[0].InnerText;
		AdIDs.LeaderBoardID		=	xmlDoc.SelectNodes("adsetup/LeaderBoardID")[0].InnerText;
		AdIDs.GameUrl			=	xmlDoc.SelectNodes("adsetup/MarketLink")[0].InnerText;
		AdIDs.GameName			=	xmlDoc.SelectNodes("adsetup/GameName")[0].InnerText;
		AdIDs.GameCaption		=	xmlDoc.SelectNodes("adsetup/GameCaption")[0].InnerText;
		AdIDs.IconURL			=	xmlDoc.SelectNodes("adsetup/GameIconURL")[0].InnerText;
		AdIDs.Description		=	xmlDoc.SelectNodes("adsetup/GameDescription")[0].InnerText;
		AdIDs.GamePackageName	=	xmlDoc.SelectNodes("adsetup/GamePackageName")[0].InnerText;
		AdIDs.GoogleIABKey		=	xmlDoc.SelectNodes("adsetup/GoogleIABKey")[0].InnerText;
	}
	#endregion

	/// <summary>
	/// Counts only carrier data and local area network. The reachability state reports an available
	/// route, not a confirmed connection.
	/// </summary>
	public static bool IsInternetAvailable()
	{
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork	)
		{
			return true;
		}
		else
			return false;
	}

}

/// <summary>
/// Holds one popup's two link URLs and two icon URLs from the config, plus the textures that the
/// download coroutines fill in later.
/// </summary>
public class AdDetails
{
	public string LeftIconURL;
	public string RightIconURL;

	public string LeftIconTextureURL;
	public string RightIconTextureURL;

	public Texture2D LeftIconTexture;
	public Texture2D RightIconTexture;

	public AdDetails()
	{

	}
}

public class MenuAdButtonHandler : MonoBehaviour
{
	public Camera MainCamera;
	public GameObject MenuAd;
	public GameObject CloseButton;

	Ray ray;
	RaycastHit hit;
	Vector3 touchPosition;
	void Start()
	{
		if(!MainCamera)
		{
			MainCamera		=	Camera.main;
		}

	}
	// Update is called once per frame
	void Update () 
	{
		// Taps are ignored while the more-games or exit overlay is showing, so a tap meant for an
		// overlay cannot trigger the ad.
		if(OBMENOAdsManager.Instance.IsMoreGamesShowing 	|| OBMENOAdsManager.Instance.IsExitShowing)
			return;

		// Acts only when the first touch's ray hits a collider in the same frame that mouse button
		// 0 goes down; on touch devices, that mouse event comes from Unity's default
		// touch-to-mouse simulation.
		if(Input.touchCount > 0)
		{
			touchPosition		=	Input.GetTouch(0).position;
			ray					=	MainCamera.ScreenPointToRay(touchPosition);
			
			if(Physics.Raycast(ray,out hit) )
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(hit.collider.gameObject == MenuAd)
					{
						BribeviaDebug.Log("MenuAd Clicked");
						OBMENOAdsManager.Instance.LoadMarketURL();
					}
					else if(hit.collider.gameObject == CloseButton)
					{
						BribeviaDebug.Log("Closed Menu Ad");
						// The object this handler sits on is deactivated before the close call, so
						// its Update stops and later taps in the half-second wait are not handled.
						this.gameObject.SetActive(false);
						OBMENOAdsManager.Instance.CloseMenuAd();
					}
				}
			}
		}
	}
}
