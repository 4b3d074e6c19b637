/*
 * Requests the level-fail popup ad in Awake and the level-fail ad in Start, then draws buttons
 * that load the Menu or GamePlay scene.
 */
using UnityEngine;

public class LevelFail : MonoBehaviour 
{
	
	
	
	// Use this for initialization
	void Awake () 
	{
		// Awake runs before Start, so the popup request is always made first.
		OBMENOAdsManager.Instance.ShowPopupAd(GameState.LEVEL_FAIL);
	}
	
	// Use this for initialization
	void Start () 
	{
		OBMENOAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
	}
	
	
	
	void OnGUI ()
	{
		if (GUI.Button(new Rect(10,10,100,100), "Goto \nMenu"))
			Application.LoadLevel("Menu");
		
		if (GUI.Button(new Rect(120,10,100,100), "Goto \nReplay"))
			Application.LoadLevel("GamePlay");
	}
	
}
