/*
 * Requests the gameplay ad when the scene starts and draws two immediate-mode buttons that load
 * the LevelComplete or LevelFail scene.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour 
{
	
	
	// Use this for initialization
	void Start () 
	{
		OBMENOAdsManager.Instance.ShowAd(GameState.GAME_PLAY);
	}
	
	
	
	void OnGUI ()
	{
		if (GUI.Button(new Rect(10,10,100,100), "Goto \nLevelComplete"))
			Application.LoadLevel("LevelComplete");
		
		if (GUI.Button(new Rect(120,10,100,100), "Goto \nLevelFail"))
			Application.LoadLevel("LevelFail");
	}
	
}
