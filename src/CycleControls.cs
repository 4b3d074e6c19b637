/*
 * Holds the on-screen controls object and deactivates it in HideControlls.
 */
using UnityEngine;

public class CycleControls : MonoBehaviour {
	
	public GameObject Controls;
	
	void HideControlls()
	{
		Controls.SetActive(false);
	}
}
