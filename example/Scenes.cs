/*
 * Builds every scene and prefab in code and registers each builder with the engine under a name,
 * so loading that name runs the builder. Small helpers make named objects at a world position,
 * optionally under a parent. Boxes add a tag, a scale and a box collider, icons add a renderer,
 * and GUI helpers add a texture or a text. The splash scene holds the ad, billing and purchase
 * managers, and the menu holds a store with six buttons. Each level builds the player with its HUD
 * and menus, the delivery points with their customers, and the traffic.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes and prefabs, built in code as Unity's scene and prefab files would hold them:
/// objects named and tagged as the scripts find them, inspector fields set.
/// </summary>
public static class Scenes
{
	public const int Levels = 10;

	// The product ids that JStore lists.
	public static readonly string[] Skus = {
		"com.daldalor.beachicecreamdelivery.noads",
		"com.daldalor.beachicecreamdelivery.5kcash",
		"com.daldalor.beachicecreamdelivery.10kcash",
		"com.daldalor.beachicecreamdelivery.20kcash",
		"com.daldalor.beachicecreamdelivery.unlockalllevels",
		"com.daldalor.beachicecreamdelivery.unlockallvehicles"
	};

	public static void Register()
	{
		Engine.Scene(Host.FirstScene, Splash);
		Engine.Scene("Menu", Menu);
		for (int n = 1; n <= Levels; n++)
		{
			// The per-iteration copy gives each builder its own level; capturing n instead would
			// leave every builder with the loop's final value, 11.
			int level = n;
			Engine.Scene("Level" + level, () => Level(level));
		}
		// Each of these scenes holds only a camera carrying the named script.
		Engine.Scene("GamePlay", () => Camera().AddComponent<GamePlay>());
		Engine.Scene("LevelComplete", () => Camera().AddComponent<LevelComplete>());
		Engine.Scene("LevelFail", () => Camera().AddComponent<LevelFail>());
		Engine.Prefab("CoinPart", () => Make("CoinPart").AddComponent<ParticleSystem>().gameObject);
		Engine.Prefab("Prefabs/PopupAd", PopupAd);
		Engine.Prefab("Prefabs/MenuAd", MenuAd);
	}

	/// <summary>
	/// x, y and z are a world position, and they are set before the parent is attached.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger, GameObject parent = null)
	{
		GameObject go = Make(name, parent, position.x, position.y, position.z);
		go.tag = tag;
		// The scale is the full size of the box: the engine's colliders span localScale on each
		// axis, half on each side of the position.
		go.transform.localScale = size;
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	// A box that shows and can be touched, facing the camera.
	static GameObject Icon(string name, GameObject parent, Vector3 position, float width, float height)
	{
		// The renderer is what Show lists the icon by, and the solid collider is what
		// Physics.Raycast hits.
		GameObject icon = Box(name, "Untagged", position, new Vector3(width, height, 1), false, parent);
		icon.AddComponent<Renderer>();
		return icon;
	}

	static GUITexture Texture(string name, GameObject parent, float x, float y, float width = 0, float height = 0)
	{
		GUITexture texture = Make(name, parent, x, y).AddComponent<GUITexture>();
		// The position is a screen fraction and the inset only gives the size in pixels.
		// Texture("btn1", …, 0.1f, 0.5f, 200, 100) therefore covers (128, 400) to (328, 500) on a
		// 1280 by 800 screen.
		texture.pixelInset = new Rect(0, 0, width, height);
		return texture;
	}

	static GUIText Text(string name, GameObject parent, float x, float y, bool enabled = true)
	{
		GUIText text = Make(name, parent, x, y).AddComponent<GUIText>();
		text.enabled = enabled;
		return text;
	}

	static GameObject Camera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static void Splash()
	{
		Camera();
		Make("OBMENOAdsManager").AddComponent<OBMENOAdsManager>();
		GameObject billing = Make("InApps");
		OBMENOInApps inApps = billing.AddComponent<OBMENOInApps>();
		// These fields can be set after AddComponent because Engine.Build runs Awake only once the
		// scene builder returns, so each script wakes with them already in place.
		inApps.allSkus = Skus;
		inApps.key = AdIDs.GoogleIABKey;
		billing.AddComponent<OBMENOInAppManager>();
	}

	static GameObject PopupAd()
	{
		GameObject popup = Make("PopupAd");
		OBMENOPopupAd ad = popup.AddComponent<OBMENOPopupAd>();
		ad.PopupCamera = Make("PopupCamera", popup, 0, 0, -10).AddComponent<Camera>();
		ad.LeftIcon = Icon("LeftIcon", popup, new Vector3(-6, 0, -5), 2, 2);
		ad.RightIcon = Icon("RightIcon", popup, new Vector3(6, 0, -5), 2, 2);
		ad.MoreGames = Icon("MoreGames", popup, new Vector3(0, -4, -5), 4, 1);
		return popup;
	}

	static GameObject MenuAd()
	{
		GameObject menuAd = Make("MenuAd");
		MenuAdButtonHandler handler = menuAd.AddComponent<MenuAdButtonHandler>();
		handler.MenuAd = Icon("MenuAd", menuAd, new Vector3(0, 0, 0), 1, 1);
		handler.CloseButton = Icon("CloseButton", menuAd, new Vector3(0, 4, -1), 1, 1);
		return menuAd;
	}

	static void Menu()
	{
		Camera();
		JStore store = Make("Store").AddComponent<JStore>();
		GUITexture[] buttons = new GUITexture[6];
		for (int i = 0; i < 6; i++)
			buttons[i] = Texture("btn" + (i + 1), store.gameObject, 0.1f + 0.3f * (i % 3), 0.5f - 0.3f * (i / 3), 200, 100);
		store.btn1 = buttons[0];
		store.btn2 = buttons[1];
		store.btn3 = buttons[2];
		store.btn4 = buttons[3];
		store.btn5 = buttons[4];
		store.btn6 = buttons[5];
	}

	static void Level(int level)
	{
		Camera().AddComponent<AudioSource>();

		GameObject player = Box("Player", "Player", new Vector3(0, 0, 0), new Vector3(1, 1, 2), false);
		player.AddComponent<Rigidbody>();
		GameManager manager = player.AddComponent<GameManager>();
		// TargetSale is the level number, and LevelTime grows by 30 seconds per level, so level 3
		// gets 3 and 150.
		manager.TargetSale = level;
		manager.LevelTime = 60 + 30 * level;
		manager.LCAudio = Resources.Load("LEVEL UP1_LOOP") as AudioClip;
		manager.JackDress = Make("JackDress", player).AddComponent<Renderer>();
		manager.JackCap = Make("JackCap", player).AddComponent<Renderer>();
		manager.CycleTex = Make("Cycle", player).AddComponent<Renderer>();
		manager.JacKDressMat = new Material[5];
		manager.JackCapMat = new Material[5];
		manager.CycleTexMat = new Material[5];
		manager.FrontParts = new GameObject[5];
		manager.BodyParts = new GameObject[5];
		// The three material arrays and the two part arrays are filled together, one entry of each
		// per index from 0 to 4.
		for (int i = 0; i < 5; i++)
		{
			manager.JacKDressMat[i] = new Material();
			manager.JackCapMat[i] = new Material();
			manager.CycleTexMat[i] = new Material();
			manager.FrontParts[i] = Make("FrontPart" + (i + 1), player);
			manager.BodyParts[i] = Make("BodyPart" + (i + 1), player);
		}
		player.AddComponent<Collisions>();
		player.AddComponent<CycleControls>().Controls = Texture("Controls", null, 0.02f, 0.05f, 300, 150).gameObject;

		GameObject hud = Make("inGame");
		foreach (string name in new[] { "TimerBG", "DollerBG", "PauseHUD", "CoolBar", "CoolBarFrame" })
			Texture(name, hud, 0, 0);
		// Objects made disabled here, such as CoolingDown and the alert and note texts, stay out
		// of Show until a script enables them.
		Texture("FreezNow", hud, 0.28f, 0.75f);
		Texture("CoolingDown", hud, 0.34f, 0.75f).enabled = false;
		Texture("TaskBG", hud, 0.29f, 0.45f);
		Text("CooldLevel", hud, 0, 0);
		Text("SalesText", hud, 0, 0);
		Text("TaskText", hud, 0.3f, 0.5f);
		Text("AlertText", hud, 0.3f, 0.4f, false);
		Text("NoteText", hud, 0.3f, 0.6f, false);
		Text("MoneyFloat", hud, 0.45f, 0.55f, false);
		Text("GreetText", hud, 0.45f, 0.65f);

		GameObject pause = Make("PParent");
		// PBG starts at y −1.4, below the 0 to 1 screen range.
		GameObject background = Texture("PBG", pause, 0.24f, -1.4f).gameObject;
		// Rides on PBG: lands at (0.62, 0.33) when PBG slides in to y 0.13.
		Texture("PSettings", background, 0.62f, -1.2f, 100, 84);
		foreach (string name in new[] { "PHome", "PResume", "PRestart", "PMgames", "PSound" })
			Texture(name, pause, 0, 0);

		GameObject complete = Make("LCParent");
		foreach (string name in new[] { "LCBG", "LCNext", "LCHome", "LCmGames", "LCShare" })
			Texture(name, complete, 0, 0);
		Text("LCTotalSales", complete, 0.35f, 0.7f);
		Text("LCMoney", complete, 0.35f, 0.6f);

		GameObject fail = Make("LFParent");
		foreach (string name in new[] { "LFBG", "LFRetry", "LFHome", "LFmGames", "LFShare" })
			Texture(name, fail, 0, 0);
		Text("LFTotalSales", fail, 0.35f, 0.7f);
		Text("LFMoney", fail, 0.35f, 0.6f);

		// Only level 1 gets the Help texture and its Start button.
		if (level == 1)
		{
			GameObject help = Texture("Help", null, 0, 0).gameObject;
			Texture("Start", help, 0.42f, 0.1f);
		}
		foreach (string name in new[] { "SuperPart", "WowPart", "NotBadPart" })
			Make(name).AddComponent<ParticleSystem>();

		// Trigger boxes: when the Player's rigidbody enters one, both sides get OnTriggerEnter
		// rather than a collision.
		Box("CoolPoint", "CoolPoint", new Vector3(0, 0, 40), new Vector3(6, 2, 6), true);
		// Level n has n + 1 delivery points 40 units apart along x. Point i gets 3 customers when
		// i is odd and 2 otherwise, so level 2 has points at x 40, 80 and 120 with 3, 2 and 3
		// customers.
		for (int i = 1; i <= level + 1; i++)
		{
			GameObject point = Box("DeliverPoint" + i, "DeliverPoint", new Vector3(40 * i, 0, 0), new Vector3(6, 2, 6), true);
			List<GameObject> customers = new List<GameObject>();
			float[] offsets = { -2, 2, 0 };
			for (int c = 0; c < 2 + i % 2; c++)
			{
				// The first two customers stand 2 units left and right at z +2, and a third, when
				// there is one, stands in the middle at z −2.
				GameObject customer = Box("Customer", "Customer", new Vector3(40 * i + offsets[c], 0, c < 2 ? 2 : -2), new Vector3(1, 2, 1), false, point);
				customer.AddComponent<Animation>();
				customers.Add(customer);
			}
			point.AddComponent<Deliver>().Customers = customers.ToArray();
		}
		GameObject tree = Box("Tree", "Tree", new Vector3(-40, 0, 0), new Vector3(2, 6, 2), false);
		Make("Leaves", tree, -40, 3, 0).AddComponent<ParticleSystem>();

		SwitchOAMode zone = Box("OAZone", "Untagged", new Vector3(0, 0, -40), new Vector3(6, 2, 6), true).AddComponent<SwitchOAMode>();
		zone.tagName = "TrafficCar";
		zone.switchUseOaTo = false;
		GameObject traffic = Box("TrafficCar", "TrafficCar", new Vector3(-40, 0, -40), new Vector3(2, 1, 4), false);
		traffic.AddComponent<Rigidbody>();
		AIDriverController controller = traffic.AddComponent<AIDriverController>();
		controller.useObstacleAvoidance = true;
		for (int i = 0; i < 3; i++)
			controller.waypoints.Add(Make("Waypoint" + (i + 1), null, -40 + 20 * i, 0, -60 - 10 * (i % 2)).transform);
		traffic.AddComponent<ShowWayLines>();
		Make("ViewPoint", traffic, -40, 0, -38).AddComponent<ViewPointBehaviour>();
		// A second car driven by AIDriver, which holds only the avoidance flag and no waypoints.
		GameObject car = Box("Car", "Car", new Vector3(-60, 0, -40), new Vector3(2, 1, 4), false);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AIDriver>().useObstacleAvoidance = true;
		Make("CarViewPoint", car, -60, 0, -38).AddComponent<ViewPointBehaviour>();
	}
}
