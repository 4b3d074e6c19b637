// Stand-in for the Google+ button plugin (a sign-in service, not rebuilt): it logs and keeps
// whether the button is shown; nothing shows before Create.
using UnityEngine;

public class GPlus
{
	public static GPlus Instance = new GPlus();

	bool created;
	public bool shown;

	public void Create()
	{
		created = true;
		Debug.Log("GPlus: button created");
	}

	public void Show()
	{
		shown = created;
		Debug.Log(created ? "GPlus: button shown" : "GPlus: no button to show");
	}

	public void Hide()
	{
		shown = false;
		Debug.Log("GPlus: button hidden");
	}
}
