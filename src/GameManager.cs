/*
 * Runs one level scene. It reads the level number from the scene name, applies the saved vehicle
 * choice to the character's materials and parts, lays out the HUD and overlay panels scaled from a
 * 1280x800 reference layout, and starts the timers. HeatEffect repeatedly lowers ColdLevel, while
 * Update redraws the cold bar, the sales counter and the warnings, and hit-tests clicks against
 * the pause, result-panel and navigation buttons. The level ends either through the sales-target
 * check or when the LevelTime timer fires LevelFail. The LevelCompleted and LevelFailed flags keep
 * the result panels and the money bookkeeping from running twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	
	
	private static Dictionary<string,int> levelStarRating;
	
	/// <summary>
	/// Pulse state shared by all three fades in FixedUpdate: when more than one of those elements
	/// is enabled, each one steps the same alpha within a single tick.
	/// </summary>
	private bool increment=false;
	private float alpha =0.0f;
	
	/// <summary>
	/// Requests the rating popup only for scenes named Level2, Level5 or Level7; any other scene
	/// name does nothing, and the call is skipped when no ads manager instance exists.
	/// </summary>
	private void SetToRateIt(string lvlName)
	{
		switch (lvlName)
		{
			case "Level2":
			case "Level5":
			case "Level7":
				if (OBMENOAdsManager.Instance)
				{
					OBMENOAdsManager.Instance.ShowRatePopup();
				}
			break;
		}
	}
	
	/// <summary>
	/// Seconds between HeatEffect ticks, indexed by SelectedCycle-1: vehicle 1 loses 1% every 0.4
	/// s, taking 100% to 0 in 40 s, while vehicle 5 takes 70 s.
	/// </summary>
	public float[] CoolingFactor = new float[]{0.4f,0.5f,0.6f,0.6f,0.7f};
	
	/// <summary>
	/// Percentage from 0 to 100, set to 100 in Start and lowered one point per HeatEffect tick,
	/// never below 0.
	/// </summary>
	public int ColdLevel;
	
	public GameObject LCParent;
	public GameObject LFParent;
	public GameObject PParent;
	
	/// <summary>
	/// Reference resolution that every size passed to GuiTextureSizer is expressed in.
	/// </summary>
	private float buildTexPageWidth = 1280;
	private float buildTexPageHeight = 800;
	
	public GameObject inGameHUD;
	
	public GUITexture TaskBG;
	
	public GUITexture PauseHUD;
	
	public GUITexture CoolBar;
	public GUITexture CoolBarFrame;
	
	public GUITexture DollerBG;
	public GUITexture TimerBG;
	
	public GUITexture FreezNow;
	public GUITexture CoolingDown;
	
	public GUITexture LCBG;
	public GUITexture LCNext;
	public GUITexture LCHome;
	public GUITexture LCmGames;
	public GUITexture LCShare;
	
	public GUITexture LFBG;
	public GUITexture LFRetry;
	public GUITexture LFHome;
	public GUITexture LFmGames;
	public GUITexture LFShare;
	
	public GUITexture PBG;
	public GUITexture PResume;
	public GUITexture PHome;
	public GUITexture PSettings;
	public GUITexture PRestart;
	public GUITexture PMgames;
	public GUITexture PSound;
	
	public GUIText ColdLevelText;
	public GUIText SalesText;
	public GUIText TaskText;
	public GUIText AlertText;
	
	/// <summary>
	/// CurrentLevel is overwritten from the scene name by AssignCurrentLevel; LevelTime is the
	/// delay in seconds before LevelFail is invoked.
	/// </summary>
	public int CurrentLevel;
	public int TargetSale;
	public int SalesFinihed;
	public float LevelTime;

	
	private bool LevelCompleted;
	private bool LevelFailed;
	
	/// <summary>
	/// Pixel width of the full cold bar, captured after CoolBar has been sized for this screen.
	/// </summary>
	private float ColdBarMaxWidth;
	
	public GUIText LCMoney;
	public GUIText LCTotalSales;
	public GUIText LFMoney;
	public GUIText LFTotalSales;
	
	public Renderer JackDress; 
	public Renderer JackCap; 
	public Renderer CycleTex; 
	/// <summary>
	/// Each array is indexed by SelectedCycle-1, so it needs one entry per selectable vehicle.
	/// </summary>
	public Material[] JacKDressMat; 
	public Material[] JackCapMat; 
	public Material[] CycleTexMat; 
		
	/// <summary>
	/// Start deactivates every part and then reactivates only the pair at index SelectedCycle-1.
	/// </summary>
	public GameObject[] FrontParts;
	public GameObject[] BodyParts;
	
	// Use this for initialization
	void Start () 
	{
		SetToRateIt(Application.loadedLevelName);
		
		// Must run before the CurrentLevel==1 checks further down, which pick the task wording and
		// the help screen.
		AssignCurrentLevel();
		
		
		//show game play add ... 	
		if (OBMENOAdsManager.Instance)
		{
			OBMENOAdsManager.Instance.ShowAd(GameState.GAME_PLAY);
		}
		
		
		// A stored 0 is treated as vehicle 1, so the SelectedCycle-1 indexes below never become
		// -1.
		if(PlayerPrefs.GetInt("SelectedCycle")==0)
		{
			PlayerPrefs.SetInt("SelectedCycle",1);
		}
		
		JackDress.material=JacKDressMat[PlayerPrefs.GetInt("SelectedCycle")-1];
		JackCap.material=JackCapMat[PlayerPrefs.GetInt("SelectedCycle")-1];
		
		foreach(GameObject part in BodyParts)
		{
			part.SetActive(false);
		}
		foreach(GameObject part in FrontParts)
		{
			part.SetActive(false);
		}
		FrontParts[PlayerPrefs.GetInt("SelectedCycle")-1].SetActive(true);
		BodyParts[PlayerPrefs.GetInt("SelectedCycle")-1].SetActive(true);
		
		// Money earned in this run starts at 0; the result panels read it and add it to
		// TotalMoney.
		PlayerPrefs.SetInt("TodaySale",0);
		
		
		BgSource = GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();
		// GUITexture positions are normalized screen coordinates, and the z value orders
		// overlapping textures.
		TimerBG = GameObject.Find("TimerBG").guiTexture;  TimerBG.transform.position = new Vector2(0.79f,0.896f);
		DollerBG = GameObject.Find("DollerBG").guiTexture; DollerBG.transform.position = new Vector2(0.67f,0.887f);
		GuiTextureSizer(TimerBG,168,56);
		GuiTextureSizer(DollerBG,144,76);
		
		inGameHUD = GameObject.Find("inGame");
		
		FreezNow = GameObject.Find("FreezNow").guiTexture;
		CoolingDown = GameObject.Find("CoolingDown").guiTexture;
		
		
		PParent = GameObject.Find("PParent");
		PBG = GameObject.Find("PBG").guiTexture; 
		// The pause buttons start below the screen at y -0.4 and are slid in when the game is
		// paused.
		PHome = GameObject.Find("PHome").guiTexture; PHome.transform.position = new Vector3(0.43f, -0.4f, -205.6f);
		PResume = GameObject.Find("PResume").guiTexture; PResume.transform.position = new Vector3(0.74f, -0.76f, -205.6f);
		PSettings = GameObject.Find("PSettings").guiTexture;
		PRestart = GameObject.Find("PRestart").guiTexture; PRestart.transform.position = new Vector3(0.43f, -0.4f, -205.6f);
		PMgames = GameObject.Find("PMgames").guiTexture; PMgames.transform.position = new Vector3(0.43f, -0.4f, -205.6f);
		PSound = GameObject.Find("PSound").guiTexture; PSound.transform.position = new Vector3(0.43f, -0.4f, -205.6f);
		GuiTextureSizer(PHome,218,84);
		GuiTextureSizer(PBG,694,580);
		GuiTextureSizer(PResume,43.2f,43.2f);
		GuiTextureSizer(PRestart,218,84);
		GuiTextureSizer(PMgames,218,84);
		GuiTextureSizer(PSound,218,84);
		
		
		LCParent = GameObject.Find("LCParent");
		
		// The level-complete buttons start outside the 0..1 screen range and are tweened in by
		// LevelComplet.
		LCNext = GameObject.Find("LCNext").guiTexture; LCNext.transform.position = new Vector3(0.385f, -0.51f,-202.6f);
		LCBG= GameObject.Find("LCBG").guiTexture;  LCBG.transform.position = new Vector3(0.0f, 0.0f, -300.6f);
		LCHome= GameObject.Find("LCHome").guiTexture;  LCHome.transform.position = new Vector3(-0.2f, 0.2f, -205.6f);
		LCmGames= GameObject.Find("LCmGames").guiTexture;  LCmGames.transform.position = new Vector3(1.2f, 0.07f, -205.6f);
		LCShare= GameObject.Find("LCShare").guiTexture; LCShare.transform.position = new Vector3(1.2f, 0.2f, -205.6f);
		LCMoney= GameObject.Find("LCMoney").guiText;
		LCTotalSales= GameObject.Find("LCTotalSales").guiText;
		
		GuiTextureSizer(LCNext,329,120);
		GuiTextureSizer(LCBG,buildTexPageWidth,buildTexPageHeight);
		GuiTextureSizer(LCHome,82,87);
		GuiTextureSizer(LCmGames,212,84);
		GuiTextureSizer(LCShare,212,84);
		
		LFParent = GameObject.Find("LFParent");
		
		LFRetry = GameObject.Find("LFRetry").guiTexture; LFRetry.transform.position = new Vector3(0.4f, -0.4f, -205.6f);
		LFBG= GameObject.Find("LFBG").guiTexture;  LFBG.transform.position = new Vector3(0.0f, 0.0f, -203.6f);
		LFHome= GameObject.Find("LFHome").guiTexture;  LFHome.transform.position = new Vector3(-0.4f, 0.18f, -205.6f);
		LFmGames= GameObject.Find("LFmGames").guiTexture;  LFmGames.transform.position = new Vector3(1.4f, 0.18f, -205.6f);
		LFShare= GameObject.Find("LFShare").guiTexture; LFShare.transform.position = new Vector3(0.64f, -0.67f, -205.6f);
		LFMoney= GameObject.Find("LFMoney").guiText;
		LFTotalSales= GameObject.Find("LFTotalSales").guiText;
		
		GuiTextureSizer(LFRetry,252,108);
		GuiTextureSizer(LFBG,buildTexPageWidth,buildTexPageHeight);
		GuiTextureSizer(LFHome,82,87);
		GuiTextureSizer(LFmGames,82,87);
		GuiTextureSizer(LFShare,64,64);
		
		
		
		TaskBG = GameObject.Find("TaskBG").guiTexture;		
		GuiTextureSizer(TaskBG,544,72);
		
		PauseHUD = GameObject.Find("PauseHUD").guiTexture;
		
		GuiTextureSizer(PauseHUD,72,76);
		
		PauseHUD.transform.position = new Vector2(0.93f,0.87f);
		
		CoolBar = GameObject.Find("CoolBar").guiTexture;
		CoolBarFrame = GameObject.Find("CoolBarFrame").guiTexture;
		CoolBar.transform.position = new Vector3(0.06f,0.882f,1.0f);
		CoolBarFrame.transform.position = new Vector3(0.01f,0.89f,2.0f);
		// Time.timeScale persists across scene loads, so without this reset a level entered after
		// pausing would stay frozen.
		Time.timeScale=1.0f;
		
		LevelCompleted = false;
		LevelFailed = false;
		
		ColdLevelText = GameObject.Find("CooldLevel").guiText;
		SalesText = GameObject.Find("SalesText").guiText;
		TaskText = GameObject.Find("TaskText").guiText;
		AlertText = GameObject.Find("AlertText").guiText;
		
		SalesText.transform.position = new Vector3(0.714f, 0.954f, 2.0f);
		ColdLevelText.transform.position = new Vector3(0.02f, 0.88f, 2.0f);
		
		ColdLevel = 100;
		
		// The first tick comes after 1 s, and later ticks come every CoolingFactor seconds for the
		// selected vehicle.
		InvokeRepeating("HeatEffect",1.0f, CoolingFactor[PlayerPrefs.GetInt("SelectedCycle")-1]);
		
		if(CurrentLevel==1)
			TaskText.text = "Sell "+TargetSale+" Ice Cream";
		else
			TaskText.text = "Sell "+TargetSale+" Ice Creams";
		
		// LevelFail is scheduled once for the level's time limit; if the level has already been
		// completed by then, the call does nothing.
		Invoke("HideTask",5);
		Invoke("LevelFail",LevelTime);
		
		GuiTextureSizer(CoolBar,360,68);
		// Read after sizing so it holds the scaled width: on a 1920-pixel-wide screen,
		// 360/1280*1920 = 540 px.
		ColdBarMaxWidth = CoolBar.pixelInset.width;
		GuiTextureSizer(CoolBarFrame,416,68);
		
		GuiTextureSizer(FreezNow,568,52);
		GuiTextureSizer(CoolingDown,412.8f,89.6f);
		// Sizes LFRetry again, replacing the 252x108 size set earlier in Start.
		GuiTextureSizer(LFRetry,204.8f,67.2f);
		
		// The panels are hidden only after their children have been looked up, because
		// GameObject.Find does not return inactive objects.
		PParent.SetActive(false);
		LCParent.SetActive(false);
		LFParent.SetActive(false);
		
		// Font sizes follow the screen width: 4% of 1280 gives 51.2, rounded to 51.
		LCMoney.fontSize = Mathf.RoundToInt(Screen.width*0.04f);
		LCTotalSales.fontSize = Mathf.RoundToInt(Screen.width*0.04f);
		
		LFMoney.fontSize = Mathf.RoundToInt(Screen.width*0.04f);
		LFTotalSales.fontSize = Mathf.RoundToInt(Screen.width*0.04f);
	
		SalesText.fontSize = Mathf.RoundToInt(Screen.width*0.03f);
		
		ColdLevelText.fontSize = Mathf.RoundToInt(Screen.width*0.03f);
		
		TaskText.fontSize = Mathf.RoundToInt(Screen.width*0.03f);
		
		AlertText.fontSize = Mathf.RoundToInt(Screen.width*0.025f);
		
		// The help screen exists only in level 1; HelpOff hides it after 2 s, and any click in
		// Update disables it sooner.
		if(CurrentLevel==1)
		{
			HelpBG = GameObject.Find("Help").guiTexture;
			StartBtn = GameObject.Find("Start").guiTexture;
			
			GuiTextureSizer(HelpBG,buildTexPageWidth,buildTexPageHeight);
			GuiTextureSizer(StartBtn,192,80);
			
			Invoke("HelpOff",2);
		}
			
	}
	
	public GUITexture HelpBG;
	public GUITexture StartBtn;
	
	public AudioClip LCAudio;
	public AudioSource BgSource;
	
	void HelpOff()
	{
		HelpBG.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void  Update ()
	{
		Rect CurrentColdBarInset = CoolBar.pixelInset;
		// The bar width is proportional to ColdLevel: with a 540 px maximum, 50% gives 270 px.
		CurrentColdBarInset.width = ColdBarMaxWidth*ColdLevel/100;
		CoolBar.pixelInset = CurrentColdBarInset;
		
		ColdLevelText.text = ColdLevel+"%";
		
		SalesText.text = SalesFinihed.ToString()+"/"+TargetSale.ToString();
		
		// The freeze warning shows below 50% unless the cooling message is already up, and hides
		// above 50%; at exactly 50 it keeps whatever state it had.
		if( ColdLevel<50 && !CoolingDown.enabled)
		{
			FreezNow.enabled = true;
		}
		
		if(ColdLevel>50 || CoolingDown.enabled)
		{
			FreezNow.enabled = false;
		}
		
		
	// Every button handler below hit-tests the mouse position against a texture's screen rect, and
	// most also require their panel to be active.
	if(Input.GetMouseButtonDown(0))
	{
		if(CurrentLevel==1)
		{
			HelpBG.enabled=false;
		}
		
		
		// Pausing is only possible while time is running and neither result panel has been
		// triggered.
		if(PauseHUD.GetScreenRect().Contains(Input.mousePosition)&& 
		PauseHUD.gameObject.activeInHierarchy 
		&& Time.timeScale>0 
		&& !LevelCompleted
		&& !LevelFailed)
		{
			
			inGameHUD.SetActive(false);
			PParent.SetActive(true);
			
			iTween.MoveTo(PBG.gameObject,iTween.Hash("x", 0.24, "y", 0.13,"time",0.01, "easetype", iTween.EaseType.spring));									
			iTween.MoveTo(PResume.gameObject,iTween.Hash("x", 0.74, "y", 0.76,"time",0.01, "easetype", iTween.EaseType.spring));
			iTween.MoveTo(PHome.gameObject,iTween.Hash("x", 0.43, "y", 0.61,"time",0.3, "easetype", iTween.EaseType.spring));
			iTween.MoveTo(PRestart.gameObject,iTween.Hash("x", 0.43, "y", 0.47,"time",0.5,"easetype", iTween.EaseType.spring));
			iTween.MoveTo(PSound.gameObject,iTween.Hash("x", 0.43, "y", 0.33,"time",0.7,"easetype", iTween.EaseType.spring));
			iTween.MoveTo(PMgames.gameObject,iTween.Hash("x", 0.43, "y", 0.19,"time",0.9,"easetype", iTween.EaseType.spring));
			// timeScale is zeroed only after 0.9 s, matching the longest slide-in time above, so
			// those tweens can finish first.
			Invoke("CallThePause",0.9f);
		}
		
		if(PRestart.GetScreenRect().Contains(Input.mousePosition))
		{
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		if(PResume.GetScreenRect().Contains(Input.mousePosition)&& PParent.activeInHierarchy )
		{
			Time.timeScale=1.0f;
			// Cancelling the pending freeze lets a resume within 0.9 s of pausing take effect
			// instead of being followed by a freeze.
			CancelInvoke("CallThePause");
			inGameHUD.SetActive(true);
			
			iTween.MoveTo(PHome.gameObject,iTween.Hash("x", 0.43, "y", -0.4,"time",0.1,"easetype", iTween.EaseType.spring));
			iTween.MoveTo(PRestart.gameObject,iTween.Hash("x", 0.43, "y", -0.4,"time",0.1, "easetype", iTween.EaseType.spring));
			iTween.MoveTo(PSound.gameObject,iTween.Hash("x", 0.43, "y", -0.4,"time",0.1,"easetype", iTween.EaseType.spring));
			iTween.MoveTo(PMgames.gameObject,iTween.Hash("x", 0.43, "y", -0.4,"time",0.1,"easetype", iTween.EaseType.spring));
			// The background and resume button leave in 0.01 s, while the other buttons take 0.1 s
			// to slide back below the screen.
			iTween.MoveTo(PBG.gameObject,iTween.Hash("x", 0.24, "y", -1.4,"time",0.01, "easetype", iTween.EaseType.spring));
			iTween.MoveTo(PResume.gameObject,iTween.Hash("x", 0.74, "y", -1.4,"time",0.01, "easetype", iTween.EaseType.spring));
		}
		
		if(PHome.GetScreenRect().Contains(Input.mousePosition) && PParent.activeInHierarchy )
		{
			Time.timeScale=1.0f;
			Application.LoadLevel("Menu");
		}
		
		if(LFHome.GetScreenRect().Contains(Input.mousePosition) && LFParent.activeInHierarchy )
		{
			Time.timeScale=1.0f;
			Application.LoadLevel("Menu");
		}
		
		if(LCHome.GetScreenRect().Contains(Input.mousePosition) && LCParent.activeInHierarchy )
		{
			Time.timeScale=1.0f;
			Application.LoadLevel("Menu");
		}
		
		if(PSettings.GetScreenRect().Contains(Input.mousePosition) && PParent.activeInHierarchy )
		{
			Application.LoadLevel("Settings");
		}
		
		if(PMgames.GetScreenRect().Contains(Input.mousePosition) )
		{
			if(OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.ShowMoreGames();
			}
		}
		
		
		if(LFRetry.GetScreenRect().Contains(Input.mousePosition) && LFParent.activeInHierarchy )
		{
			Debug.Log("Retry");
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		if(LFmGames.GetScreenRect().Contains(Input.mousePosition) && LFParent.activeInHierarchy )
		{
			if(OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.ShowMoreGames();
			}
		}
		
		if(LFShare.GetScreenRect().Contains(Input.mousePosition) && LFParent.activeInHierarchy )
		{
			if(OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.Share();
			}
		}
		
		// Next leads to vehicle selection rather than straight into the following level.
		if(LCNext.GetScreenRect().Contains(Input.mousePosition) && LCParent.activeInHierarchy)
		{
			Time.timeScale=1.0f;
			
			Application.LoadLevel("VehicleSel");
		}
		
		if(LCHome.GetScreenRect().Contains(Input.mousePosition) && LCParent.activeInHierarchy )
		{
			Time.timeScale=1.0f;
			Application.LoadLevel("Menu");
		}
		
		if(LCmGames.GetScreenRect().Contains(Input.mousePosition) && LCParent.activeInHierarchy )
		{
			if(OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.ShowMoreGames();
			}
		}
		
		if(LCShare.GetScreenRect().Contains(Input.mousePosition) && LCParent.activeInHierarchy )
		{
			if(OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.Share();
			}
		}
		
		
	}
	
	//Check for level complet
		if(SalesFinihed>=TargetSale && !LevelCompleted)
		{
			LCTotalSales.text = "Total Sale  : "+SalesFinihed;
			LCMoney.text = "Money Earned  : "+PlayerPrefs.GetInt("TodaySale");
			
			// The run's money is added to the stored total here; LevelCompleted is set right
			// after, so this branch cannot add it a second time.
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney")+PlayerPrefs.GetInt("TodaySale"));
			
			LevelCompleted=true;
			gameObject.SendMessage("HideControlls");
			// Stops the object carrying this component so it does not keep moving while the
			// completion panel waits 2 s to appear.
			rigidbody.velocity= Vector3.zero;
			Invoke("LevelComplet",2.0f);
			
			//show add when level complete	... 
			if (OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.ShowPopupAd(GameState.LEVEL_COMPLETE);
			}
			
			// The next level is unlocked only when this level is the highest one unlocked: with
			// TotalUnlockedlevels 3, finishing level 3 raises it to 4, but finishing level 2
			// leaves it at 3.
			if(CurrentLevel >= PlayerPrefs.GetInt("TotalUnlockedlevels"))
			{
				PlayerPrefs.SetInt("TotalUnlockedlevels",PlayerPrefs.GetInt("TotalUnlockedlevels")+1);
			}
			
		}
		
	}
	
	void FixedUpdate()
	{
		
		// The alert pulses between about 0.5 and 0.8 alpha and the two warnings between 0.3 and 1,
		// at 0.5 per second, so 1 down to 0.3 takes 1.4 s; the direction flips only after a bound
		// is crossed, so alpha can overshoot slightly.
		if(AlertText.enabled)
		{
			Color temp = AlertText.color;
			temp.a=alpha;
			AlertText.color=temp;
			
			if(!increment)
			{
				alpha -= 0.5f*Time.deltaTime;
			}
			else
			{
				alpha += 0.5f*Time.deltaTime;
			}
			
			if(alpha>0.8)
			{
				increment=false;
			}
			
			if(alpha<0.5)
			{
				increment=true;
			}
		}
		
		
		
		if(FreezNow.enabled)
		{
			Color temp = FreezNow.color;
			temp.a=alpha;
			FreezNow.color=temp;
			
			if(!increment)
			{
				alpha -= 0.5f*Time.deltaTime;
			}
			else
			{
				alpha += 0.5f*Time.deltaTime;
			}
			
			if(alpha>1)
			{
				increment=false;
			}
			
			if(alpha<0.3)
			{
				increment=true;
			}
		}
		
		if(CoolingDown.enabled)
		{
			Color temp = CoolingDown.color;
			temp.a=alpha;
			CoolingDown.color=temp;
			
			if(!increment)
			{
				alpha -= 0.5f*Time.deltaTime;
			}
			else
			{
				alpha += 0.5f*Time.deltaTime;
			}
			
			if(alpha>1)
			{
				increment=false;
			}
			
			if(alpha<0.3)
			{
				increment=true;
			}
		}
	}
	
	/// <summary>
	/// Invoked by the pause click once the pause panel has slid in.
	/// </summary>
	void CallThePause()
	{
		Time.timeScale=0.0f;
	}
	
	/// <summary>
	/// Called on the repeating timer started in Start; each call removes one percentage point until
	/// 0.
	/// </summary>
	void HeatEffect()
	{
		if(ColdLevel>0)
		{
			ColdLevel--;
		}
	}
	
	void HideTask()
	{
		TaskText.enabled=false;
		TaskBG.enabled=false;
	}
	
	
	/// <summary>
	/// Converts a size in 1280x800 reference pixels to this screen with the inset anchored at 0,0,
	/// so the transform position marks the bottom-left corner: 218x84 on 1920x1080 becomes
	/// 327x113.4.
	/// </summary>
	void GuiTextureSizer(GUITexture texture, float textureWidth, float textureHeight)
	{
		texture.pixelInset = new Rect (0, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}
	
	/// <summary>
	/// Runs 2 s after the target is reached. It moves the pause button off the top of the screen,
	/// switches the music to the level-up loop, slides the panel buttons in and schedules the
	/// completion ad.
	/// </summary>
	void LevelComplet()
	{
		gameObject.SendMessage("HideControlls");
		LCParent.SetActive(true);
		PauseHUD.transform.position = new Vector2(0.93f,1.22f);
		AudioSource.PlayClipAtPoint(LCAudio,GameObject.FindWithTag("MainCamera").transform.position);
		
		BgSource.clip = Resources.Load("LEVEL UP1_LOOP") as AudioClip;
		BgSource.Play();
		
		
		
		Invoke("ShowLCAd",0.85f);
	
		iTween.MoveTo(LCNext.gameObject,iTween.Hash("x",0.385, "y", 0.29, "time", 0.8, "easetype", iTween.EaseType.spring));									
		iTween.MoveTo(LCHome.gameObject,iTween.Hash("x",0.03, "y", 0.84, "time", 1, "easetype", iTween.EaseType.spring));
		iTween.MoveTo(LCShare.gameObject,iTween.Hash("x",0.61, "y",0.07, "time", 0.9, "easetype", iTween.EaseType.spring));
		iTween.MoveTo(LCmGames.gameObject,iTween.Hash("x",0.22, "y", 0.07, "time", 0.6, "easetype", iTween.EaseType.spring));
		inGameHUD.SetActive(false);
		
		// Invoke and the tweens run on scaled time, so restoring normal speed lets ShowLCAd and
		// the slide-ins proceed.
		Time.timeScale=1.0f;
		
	}
	
	void ShowLCAd()
	{
		//show add when level complete	... 
		if (OBMENOAdsManager.Instance)
		{
			OBMENOAdsManager.Instance.ShowAd(GameState.LEVEL_COMPLETE);
		}
	}
	
	void ShowLFAd()
	{
		//show add when level fail	... 
		if (OBMENOAdsManager.Instance)
		{
			OBMENOAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
		}
	}
	
	
	/// <summary>
	/// The guard makes this a no-op after either outcome, so the LevelTime timer firing after a
	/// completion changes nothing.
	/// </summary>
	void LevelFail()
	{
		if(!LevelCompleted && !LevelFailed)
		{
			AudioSource.PlayClipAtPoint(LCAudio,GameObject.FindWithTag("MainCamera").transform.position);
			gameObject.SendMessage("HideControlls");
			inGameHUD.SetActive(false);
			
			LFTotalSales.text = "Total Sale  : "+SalesFinihed;
			LFMoney.text = "Money Earned  : "+PlayerPrefs.GetInt("TodaySale");
			
			// Money earned is kept even when the level is failed.
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney")+PlayerPrefs.GetInt("TodaySale"));
			
			BgSource.clip = Resources.Load("FAIL _NOLOOP") as AudioClip;
			BgSource.Play();
			// Loop is switched off so the fail music plays once instead of repeating.
			BgSource.loop=false;
			
			//show add when level fail	... 
			if (OBMENOAdsManager.Instance)
			{
				OBMENOAdsManager.Instance.ShowPopupAd(GameState.LEVEL_FAIL);
			}
			
			LevelFailed = true;
			LFParent.SetActive(true);
			Invoke("ShowLFAd",0.85f);
			
			iTween.MoveTo(LFRetry.gameObject,iTween.Hash("x",0.42, "y", 0.34,"z",1, "time", 0.8, "easetype", iTween.EaseType.spring));									
			iTween.MoveTo(LFHome.gameObject,iTween.Hash("x",0.28, "y", 0.1,"z",1,"time", 0.8, "easetype", iTween.EaseType.spring));
			iTween.MoveTo(LFmGames.gameObject,iTween.Hash("x",0.65, "y",0.1,"z",1,"time", 0.8, "easetype", iTween.EaseType.spring));
		}
	}
	
	/// <summary>
	/// Expects scene names of the form Level plus a number: "Level7".Substring(5) gives "7", which
	/// parses to 7; a name without digits after five characters makes int.Parse throw.
	/// </summary>
	void AssignCurrentLevel()
	{
		string sceneName = Application.loadedLevelName;

		string levelNumber = sceneName.Substring(5);
		CurrentLevel = int.Parse(levelNumber);
		
		PlayerPrefs.SetInt("Level",CurrentLevel);
		
		Debug.Log("Cur Level Is _"+CurrentLevel);
	}
	
	
}
