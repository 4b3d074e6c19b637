/*
 * Persistent ad controller. Awake keeps the object across scene loads, fills AdIDs, and
 * initializes and pre-caches Appodeal. Start begins the XML load coroutine and requests the first
 * AdMob interstitial. Game code calls ShowAd with the current GameState, which updates the GPlus
 * button and, unless ads are switched off or the AdDelayTime window is still open, shows Appodeal
 * and/or AdMob when the state appears in the inherited lists. Each AdMob show schedules
 * nextAdRequestTime to fetch the next interstitial. Popups are built by InstantiatePopupAd and
 * toggled by the parameterless ShowPopupAd and HidePopupAd.
 */
using UnityEngine;
using System.Collections;
using System;

public class OBMENOAdsManager : OBMENOReadXML
{
    public static bool IsAdmobReadyToDisplay;
    static OBMENOAdsManager _instance;
    DateTime adShownTime;

    /// <summary>
    /// Found lazily; returns null if no OBMENOAdsManager exists in the loaded scenes.
    /// </summary>
    public static OBMENOAdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<OBMENOAdsManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // This keeps the manager alive across scene changes, and with it adShownTime and any
        // pending nextAdRequestTime invoke.
        DontDestroyOnLoad(this);
		// GameObjName is an inherited field. OBMENOMoreGames.ShowPromoPopup sends a GameObjName to
		// the Java side together with the method name PromoCallBack, which this class defines.
		GameObjName = this.name;
        AdIDs.GetAllIDs();
		Debug.Log ("Admob id : " + AdIDs.Admob_ID + " :: GameObj name :: " + GameObjName);
		// With AdMob switched off inside Appodeal, AdMob ads here are reached only through the
		// AdMobAndroid calls in this class.
		AppodealAds.Unity.Api.Appodeal.disableNetwork("admob");
		AppodealAds.Unity.Api.Appodeal.initialize(AdIDs.AppodealKey , 3);
		AppodealAds.Unity.Api.Appodeal.cache(2);
    }

	void Start()
	{
		BribeviaDebug.Log("Authenticating play game services ");
		StartCoroutine(LoadXMLData());
		RequestAds ();
	}

    public void ShowAd(GameState currentState)
	{
		// The GPlus button is updated before the NoAds and delay checks, so it changes on every
		// call, even when no ad follows.
		if(currentState == GameState.LEVEL_COMPLETE || currentState == GameState.LEVEL_FAIL)
		{
			if(OBMENOReadXML.IsInternetAvailable())
			{
				ShowGplus ();
			}
		}
		else
		{
			HideGplus ();
		}

		// The flag is a string pref. Only the exact value "true" stops ads, and a missing key
		// reads as "false".
		if (PlayerPrefs.GetString("NoAds", "false") == "true") {return;}

		// adShownTime starts at DateTime's default, so the first call always passes. Only an AdMob
		// show restamps it. With AdDelayTime at 90, an AdMob show at time t blocks every ad until
		// t + 90 s, while Appodeal shows never start the window.
		if(System.DateTime.Now.Subtract(adShownTime).TotalSeconds < AdIDs.AdDelayTime) {return;}

		// Both lists are checked against the state's integer value written as text, not its name.
		// A state found in both lists shows Appodeal and AdMob in the same call.
		if (AppodealData.Contains(((int)currentState).ToString ())) {
			ShowAppodeal ();
		}

		// The reload is scheduled only after an AdMob display, so one new interstitial is
		// requested per show. The else branch clears IsMenuAdOn only on a MENU call that shows no
		// AdMob interstitial.
		if (AdmobXmlData.Contains ("" + (int)currentState)) {
			adShownTime = System.DateTime.Now;
			Invoke("nextAdRequestTime" , AdIDs.AdDelayTime - 15f);
			AdMobAndroid.displayInterstital ();
		} else if (currentState == GameState.MENU && IsMenuAdOn) {IsMenuAdOn = false;}
    }

	/// <summary>
	/// Invoke calls this by its string name, so renaming it silently stops the reload. It clears
	/// IsAdmobReadyToDisplay before asking for the next interstitial.
	/// </summary>
	void nextAdRequestTime(){
		IsAdmobReadyToDisplay = false;
		AdMobAndroid.requestInterstital( AdIDs.Admob_ID);

	}

	public void ShowAppodeal()
    {
		AppodealAds.Unity.Api.Appodeal.show(3);
    }

	/// <summary>
	/// Returns early unless CurrentIDPopupInfo contains the state's number. A listed state other
	/// than MENU, LEVEL_COMPLETE or LEVEL_FAIL still creates nothing.
	/// </summary>
	public void ShowPopupAd(GameState currentState){
		
		if(!CurrentIDPopupInfo.Contains (((int)currentState).ToString ()))
		{return;}
		
		switch (currentState) {
		case GameState.MENU:
			InstantiatePopupAd(MenuPopup);
			break;
		case GameState.LEVEL_COMPLETE:
			InstantiatePopupAd(LevelCompletePopup);
			break;
		case GameState.LEVEL_FAIL:
			InstantiatePopupAd(LevelFailPopup);
			break;
		}
	}
	
	
	/// <summary>
	/// When adDetails is null, the prefab keeps its own icon textures and the URLs stay unset.
	/// PublisherName is always copied from MoreGamesPackageName. SetPositions runs last because it
	/// applies the textures assigned just above.
	/// </summary>
	public void InstantiatePopupAd(AdDetails adDetails)
	{

        // Needs Resources/Prefabs/PopupAd carrying an OBMENOPopupAd, otherwise the next lines throw.
        GameObject newObj = Instantiate(Resources.Load("Prefabs/PopupAd")) as GameObject;
        OBMENOPopupAd newPopupVal = newObj.GetComponent<OBMENOPopupAd>();

		if(adDetails != null && adDetails.LeftIconTexture != null)
			newPopupVal.LeftIconTexture = adDetails.LeftIconTexture;

		if(adDetails != null && adDetails.RightIconTexture != null)
			newPopupVal.RightIconTexture = adDetails.RightIconTexture;

		if(adDetails != null)
		newPopupVal.LeftURL = adDetails.LeftIconURL;

		if(adDetails != null)
		newPopupVal.RightURL = adDetails.RightIconURL;

		newPopupVal.PublisherName = MoreGamesPackageName ;
		
		newPopupVal.SetPositions();
	}
	

    /// <summary>
    /// Acts only on the popup FindObjectOfType returns. It re-enables every renderer and box
    /// collider in that popup's hierarchy, the root included.
    /// </summary>
    public void ShowPopupAd()
    {
        OBMENOPopupAd popupObj = FindObjectOfType<OBMENOPopupAd>();
        if (popupObj)
        {
            Renderer[] rendererList = popupObj.GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in rendererList)
            {
                rend.enabled = true;
            }

            BoxCollider[] boxColliderList = popupObj.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider coll in boxColliderList)
            {
                coll.enabled = true;
            }
        }
    }

    /// <summary>
    /// Unlike ShowPopupAd, this leaves the root object's renderer on, but it disables every
    /// collider, the root's included, so no icon can be hit.
    /// </summary>
    public void HidePopupAd()
    {
        OBMENOPopupAd popupObj = FindObjectOfType<OBMENOPopupAd>();
        if (popupObj)
        {
            Renderer[] rendererList = popupObj.GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in rendererList)
            {
                if (rend.gameObject != popupObj.gameObject)
                {
                    rend.enabled = false;
                }
            }

            BoxCollider[] boxColliderList = popupObj.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider coll in boxColliderList)
            {
                coll.enabled = false;
            }
        }
    }


    /// <summary>
    /// Holds CanShowAd false for waitTime seconds, then sets it back to true.
    /// </summary>
    IEnumerator NextAdDelay(float waitTime)
    {
        CanShowAd = false;
        yield return new WaitForSeconds(waitTime);
        CanShowAd = true;
    }
	
	/// <summary>
	/// This is the first interstitial request. Later ones come from nextAdRequestTime.
	/// </summary>
	void RequestAds()
	{
		AdMobAndroid.requestInterstital( AdIDs.Admob_ID);
	}

	/// <summary>
	/// The comparison ignores case, so "Abc" matches a PromoCode of "aBC". The code text itself is
	/// the PlayerPrefs key, so use is remembered per code, and a different PromoCode starts unused.
	/// </summary>
	void PromoCallBack(string enteredCode)
	{
		if(enteredCode.ToLower() == PromoCode.ToLower())
		{
			if(PlayerPrefs.HasKey(PromoCode))
			{
				ShowToast("PromoCode used already");
			}
			else
			{
				PromoCodeSuccess();
			}

		}
		else
		{
			ShowToast("PromoCode is incorrect..");
		}
	}

	/// <summary>
	/// Marks PromoCode as used. Being public, it can grant the code without any entry check.
	/// </summary>
	public void PromoCodeSuccess()
	{
		PlayerPrefs.SetString(PromoCode , "UsedPromo");
		ShowToast("PromoCode is correct..");
		Debug.Log("Promocode used successfully");
	}
}
