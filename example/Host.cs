/*
 * Sets up the engine that the game scripts run on, and turns text commands into engine calls.
 * Start resets the engine, fixes a 1280 by 800 screen, picks the data folder and network state,
 * registers the scenes and loads the first one. Run needs Start to have run first, because its
 * commands act on the objects of the loaded scene. Run dispatches on the first word of a line,
 * answers a failed object lookup with text, and throws on a missing word or a bad number.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using com.bribevia.moregames;

/// <summary>
/// Does Unity's part for the game's scripts: sets the screen, the network and the data folder,
/// builds the scenes, and turns one command line into frames and input.
/// </summary>
public static class Host
{
	public const string FirstScene = "Splash";

	public static void Start(bool online, string dataPath = null)
	{
		// Reset comes first so that no objects, timers or prefs from an earlier session carry over
		// into this one.
		Engine.Reset();
		Screen.width = 1280;
		Screen.height = 800;
		Application.dataPath = dataPath ?? SourceFolder();
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Scenes.Register();
		Engine.Load(FirstScene);
	}

	public static string SourceFolder()
	{
		// Climbs one parent at a time to the first folder that holds src/Game.csproj; reaching the
		// root without finding one throws.
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
				return Path.Combine(dir.FullName, "src");
		throw new DirectoryNotFoundException("src/Game.csproj not found above " + AppContext.BaseDirectory);
	}

	/// <summary>Runs one command; returns what it has to say (show, or an error).</summary>
	public static string Run(string line)
	{
		// Runs of spaces count as one, and a blank line gives no words and an empty answer.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		switch (words[0])
		{
			case "load":
				Engine.Load(words[1]);
				return "";
			case "wait":
				Engine.Seconds(Number(words[1]));
				return "";
			case "click":
				// Three words mean pixel coordinates, so "click 640 400" hits the middle of the
				// screen; two words name an object.
				if (words.Length == 3)
				{
					Engine.Click(new Vector2(Number(words[1]), Number(words[2])));
					return "";
				}
				GameObject target = GameObject.Find(words[1]);
				if (!target)
					return "no object " + words[1];
				Engine.Click(ScreenPoint(target));
				return "";
			case "key":
				// Enum.Parse needs the exact KeyCode name and throws ArgumentException for an
				// unknown one.
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				return "";
			case "goto":
				GameObject to = GameObject.Find(words[1]);
				GameObject who = GameObject.Find(words.Length > 2 ? words[2] : "Player");
				if (!to || !who)
					return "no such object";
				who.transform.position = to.transform.position;
				if (who.rigidbody)
					who.rigidbody.velocity = Vector3.zero;
				return "";
			case "speed":
				GameObject.Find("Player").rigidbody.velocity = new Vector3(0, 0, Number(words[1]));
				return "";
			case "send":
				if (!GameObject.Find(words[1]))
					return "no object " + words[1];
				// The words after the method name are rejoined with single spaces, so "send A B x
				// y" passes "x y" and a three-word command passes an empty string.
				webViewClass.UnitySendMessage(words[1], words[2], string.Join(" ", words, 3, words.Length - 3));
				return "";
			case "show":
				return Show();
			case "gizmos":
				Engine.DrawGizmos();
				return "";
		}
		return "unknown command: " + words[0];
	}

	static float Number(string word)
	{
		// The invariant culture reads "0.5" the same way under any locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The middle of a GUITexture's screen rect, or where the main camera sees the object.
	static Vector2 ScreenPoint(GameObject target)
	{
		if (target.guiTexture)
		{
			Rect rect = target.guiTexture.GetScreenRect();
			return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
		}
		Camera camera = Camera.main;
		// Maps the offset into an orthographic view that is 2 × orthographicSize high and aspect
		// times that wide. Size 5 on a 1280 by 800 screen gives a view of 10 by 16 units, so an
		// object 4 units right of the camera lands at x = (4/16 + 0.5) × 1280 = 960.
		Vector3 offset = target.transform.position - camera.transform.position;
		float height = 2 * camera.orthographicSize;
		return new Vector2((offset.x / (height * camera.aspect) + 0.5f) * Screen.width, (offset.y / height + 0.5f) * Screen.height);
	}

	/// <summary>
	/// Lists, after the scene name, the enabled GUI texts with line breaks escaped, the enabled
	/// textures with their screen rects, each object that is rendered and has an enabled collider,
	/// and any web view, waiting promo or shown Google+ button.
	/// </summary>
	static string Show()
	{
		StringBuilder screen = new StringBuilder("scene " + Application.loadedLevelName);
		foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>())
			if (text.enabled)
				screen.Append("\ntext " + text.name + " \"" + text.text.Replace("\n", "\\n") + "\"");
		foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType<GUITexture>())
			if (texture.enabled)
				screen.Append("\ntexture " + texture.name + " " + texture.GetScreenRect());
		foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType<Renderer>())
			if (renderer.enabled && renderer.collider && renderer.collider.enabled)
				screen.Append("\nobject " + renderer.name);
		if (webViewClass.webView != null)
			screen.Append("\nweb view " + webViewClass.webView);
		if (webViewClass.promo != null)
			screen.Append("\npromo dialog waits for " + webViewClass.promo);
		if (GPlus.Instance.shown)
			screen.Append("\nGoogle+ button");
		return screen.ToString();
	}
}
