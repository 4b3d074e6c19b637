/*
 * Drives the game's levels through Host commands and checks the results on the player's
 * GameManager, in PlayerPrefs, in the host's "show" listing of on-screen texts and textures, and
 * in the Engine log. Each test starts the host from its first scene through Play. It then advances
 * time with "wait", moves the player with "goto" and "speed", and presses buttons with "click".
 * Dispose runs after every test and fails it if any log line starts with "Error". Reach brings
 * level 1 to one of its panels so the button theories can share that setup.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The delivery level, played through the host's scenes from the first scene on.</summary>
public class LevelTests : IDisposable
{
	public static GameManager Play(int level, int cycle = 0)
	{
		Host.Start(false);
		Host.Run("wait 1");
		// The cycle is stored before the load so the level's start-up can read it; the waits let
		// the first scene settle and the level run its first frames before Player is looked up.
		PlayerPrefs.SetInt("SelectedCycle", cycle);
		Host.Run("load Level" + level);
		Host.Run("wait 0.02");
		return GameObject.Find("Player").GetComponent<GameManager>();
	}

	public static string Show()
	{
		return Host.Run("show");
	}

	public static bool Logged(string text)
	{
		// Matches a substring of any log line, so a short text such as "Appreciate" is found
		// inside a longer message.
		return Engine.log.Exists(line => line.Contains(text));
	}

	// No script threw and no message went unreceived.
	public void Dispose()
	{
		Assert.DoesNotContain(Engine.log, line => line.StartsWith("Error"));
	}

	[Fact]
	public void LevelStartsWithItsTaskHelpAndSelectedCycle()
	{
		// Cycle 3 selects index 2 of the dress, cap, front and body arrays, while the parts at
		// index 0 stay hidden.
		GameManager game = Play(1, 3);
		Assert.Equal(1, game.CurrentLevel);
		Assert.Same(game.JacKDressMat[2], game.JackDress.material);
		Assert.Same(game.JackCapMat[2], game.JackCap.material);
		Assert.True(game.FrontParts[2].activeInHierarchy && game.BodyParts[2].activeInHierarchy);
		Assert.False(game.FrontParts[0].activeInHierarchy || game.BodyParts[0].activeInHierarchy);
		Assert.Contains("text TaskText \"Sell 1 Ice Cream\"", Show());
		Assert.Contains("texture Help", Show());
		Assert.Contains("texture Start", Show());
		// Level 1 asks for no rating; level 2 does, as the next test checks.
		Assert.False(Logged("webViewClass: rate"));
		// The help and start textures are gone after 2.1 s, and the task text is gone by 5.1 s.
		Host.Run("wait 2.1");
		Assert.DoesNotContain("texture Help", Show());
		Assert.DoesNotContain("texture Start", Show());
		Host.Run("wait 3");
		Assert.DoesNotContain("TaskText", Show());
	}

	[Fact]
	public void LaterLevelsAskForMoreIceCreamsAndSomeAskForARating()
	{
		Play(2);
		Assert.Contains("text TaskText \"Sell 2 Ice Creams\"", Show());
		Assert.True(Logged("webViewClass: rate"));
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Deliver>().Length);
	}

	[Fact]
	public void IceCreamMeltsAtTheCyclesPaceAndTheHudFollows()
	{
		GameManager game = Play(1, 5);
		Host.Run("wait 4.5");
		// After 4.5 s on cycle 5 the cold level has fallen to 94 or 95.
		Assert.InRange(game.ColdLevel, 94, 95);
		string screen = Show();
		Assert.Contains("text CooldLevel \"" + game.ColdLevel + "%\"", screen);
		Assert.Contains("text SalesText \"0/1\"", screen);
		// The cool bar is 3.6 pixels wide per percent, so 94% gives 338.4; the comparison uses
		// three decimals.
		Assert.Equal(3.6f * game.ColdLevel, game.CoolBar.pixelInset.width, 3);
		Assert.DoesNotContain("FreezNow", screen);
		// 45 is low enough to show the FreezNow warning one frame later, while 94 or 95 is not.
		game.ColdLevel = 45;
		Host.Run("wait 0.02");
		Assert.Contains("texture FreezNow", Show());
	}

	[Fact]
	public void CoolingZoneCoolsTheIceCreamUntilTheCycleLeaves()
	{
		GameManager game = Play(1);
		game.ColdLevel = 60;
		Host.Run("goto CoolPoint");
		// Starting from 60, eight seconds in the cooling zone raise the level to 99 or 100; after
		// leaving, melting resumes and one second leaves 96 to 98.
		Host.Run("wait 8");
		Assert.InRange(game.ColdLevel, 99, 100);
		Assert.Contains("texture CoolingDown", Show());
		Assert.DoesNotContain("FreezNow", Show());
		Host.Run("goto Waypoint2");
		Host.Run("wait 1");
		Assert.DoesNotContain("CoolingDown", Show());
		Assert.InRange(game.ColdLevel, 96, 98);
	}

	[Theory]
	[InlineData(81, 100, "SuperPart")]
	[InlineData(51, 80, "WowPart")]
	[InlineData(41, 50, "NotBadPart")]
	public void StoppingAtAPointSellsForMoneyByColdness(int cold, int money, string particles)
	{
		GameManager game = Play(2);
		game.ColdLevel = cold;
		Host.Run("goto DeliverPoint1");
		Host.Run("wait 0.1");
		Assert.Equal(1, game.SalesFinihed);
		Assert.Equal(money, PlayerPrefs.GetInt("TodaySale"));
		Assert.True(Logged("Particles: " + particles));
		Assert.Contains("text MoneyFloat \"+" + money + "$\"", Show());
		Assert.Contains("text SalesText \"1/2\"", Show());
		// A second later the point is gone and the thanks and coin sound are logged, yet the count
		// is still 1, so a point sells only once.
		Host.Run("wait 1");
		Assert.Null(GameObject.Find("DeliverPoint1"));
		Assert.True(Logged("Appreciate") && Logged("Sound: COINS"));
		Assert.Equal(1, game.SalesFinihed);
	}

	[Fact]
	public void MovingCycleSellsNothingAndMeltedIceCreamIsRejected()
	{
		GameManager game = Play(1);
		Host.Run("goto DeliverPoint1");
		// A sale needs the cycle to stand still; once it stops, a cold level of 40 is refused with
		// a note and a Reject animation, where 41 still sold.
		Host.Run("speed 2");
		Host.Run("wait 0.5");
		Assert.Equal(0, game.SalesFinihed);
		game.ColdLevel = 40;
		Host.Run("speed 0");
		Host.Run("wait 0.1");
		Assert.Equal(0, game.SalesFinihed);
		Assert.Contains("text NoteText \"Ice cream already melted\"", Show());
		Assert.True(GameObject.Find("DeliverPoint1").GetComponent<Deliver>().Customer.animation.IsPlaying("Reject"));
	}

	[Fact]
	public void CustomersCallAndTurnNearbyAndFeelTheCycle()
	{
		Play(1);
		Deliver point = GameObject.Find("DeliverPoint1").GetComponent<Deliver>();
		// Only one of the point's customers is active; it calls only once the player is near.
		Assert.Single(point.Customers, customer => customer.activeInHierarchy);
		Assert.False(point.Customer.animation.IsPlaying("Call"));
		GameObject.Find("Player").transform.position = new Vector3(40, 0, -20);
		Host.Run("wait 0.1");
		Assert.True(point.Customer.animation.IsPlaying("Call"));
		// rotation.y is a quaternion component, so an absolute value above 0.99 means a turn of
		// about 180 degrees about the vertical axis.
		Assert.True(Math.Abs(point.Customer.transform.rotation.y) > 0.99f);
		Host.Run("goto Customer");
		Host.Run("speed 5");
		Host.Run("wait 0.1");
		Assert.True(point.Customer.animation.IsPlaying("CycleHit"));
		Host.Run("goto Tree");
		Host.Run("wait 0.1");
		Assert.True(Logged("Particles: Leaves"));
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevel()
	{
		GameManager game = Play(1);
		// With 500 already in TotalMoney, the one sale of 100 completes level 1 at once and the
		// total reaches 600, but the complete panel appears only two seconds later.
		PlayerPrefs.SetInt("TotalMoney", 500);
		Host.Run("goto DeliverPoint1");
		Host.Run("wait 0.1");
		Assert.Null(GameObject.Find("Controls"));
		Assert.Equal(600, PlayerPrefs.GetInt("TotalMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalUnlockedlevels"));
		Assert.DoesNotContain("LCNext", Show());
		Host.Run("wait 2");
		string screen = Show();
		Assert.Contains("text LCTotalSales \"Total Sale  : 1\"", screen);
		Assert.Contains("text LCMoney \"Money Earned  : 100\"", screen);
		Assert.Contains("texture LCNext", screen);
		Assert.DoesNotContain("PauseHUD", screen);
		Assert.True(Logged("Sound: LEVEL UP1_LOOP") && game.BgSource.loop);
	}

	[Fact]
	public void TimeRunningOutFailsTheLevel()
	{
		GameManager game = Play(1);
		PlayerPrefs.SetInt("TotalMoney", 500);
		// Level 1's limit is 90 s: there is no fail panel at 89.9 s, there is one by 90.1 s, and
		// TotalMoney keeps its 500.
		Host.Run("wait 89.9");
		Assert.DoesNotContain("LFRetry", Show());
		Host.Run("wait 0.2");
		string screen = Show();
		Assert.Contains("text LFTotalSales \"Total Sale  : 0\"", screen);
		Assert.Contains("text LFMoney \"Money Earned  : 0\"", screen);
		Assert.Contains("texture LFRetry", screen);
		Assert.DoesNotContain("PauseHUD", screen);
		Assert.Null(GameObject.Find("Controls"));
		Assert.Equal(500, PlayerPrefs.GetInt("TotalMoney"));
		Assert.True(Logged("Sound: FAIL _NOLOOP") && !game.BgSource.loop);
	}

	[Fact]
	public void PauseStopsTheGameUntilResumed()
	{
		GameManager game = Play(1);
		Host.Run("click PauseHUD");
		Host.Run("wait 1");
		// A timeScale of 0 is what keeps the cold level frozen over the next two seconds.
		Assert.Equal(0, Time.timeScale);
		int cold = game.ColdLevel;
		Host.Run("wait 2");
		Assert.Equal(cold, game.ColdLevel);
		Assert.Contains("texture PResume", Show());
		Assert.Contains("texture PSettings (794, 264, 100 x 84)", Show());
		Assert.DoesNotContain("PauseHUD", Show());
		Host.Run("click PResume");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("texture PauseHUD", Show());
		Host.Run("wait 0.5");
		// Half a second after resuming, the settings button has moved entirely off the top of the
		// screen.
		Rect settings = game.PSettings.GetScreenRect();
		Assert.True(settings.y + settings.height < 0);
		// A resume before the pause has settled keeps the game running.
		Host.Run("click PauseHUD");
		Host.Run("wait 0.3");
		Host.Run("click PResume");
		Host.Run("wait 1");
		Assert.Equal(1, Time.timeScale);
	}

	// Reaches a level's panel: the pause menu, level complete or level fail.
	static void Reach(string panel)
	{
		GameManager game = Play(1);
		// "P" presses pause, "LC" sells at the first point to finish level 1, and anything else
		// waits out the 90 s limit; the final 3 s let the panel appear.
		if (panel == "P")
			Host.Run("click PauseHUD");
		else if (panel == "LC")
			Host.Run("goto DeliverPoint1");
		else
			Host.Run("wait 90");
		Host.Run("wait 3");
	}

	[Theory]
	[InlineData("P", "PHome", "Menu")]
	[InlineData("P", "PRestart", "Level1")]
	[InlineData("P", "PSettings", "Settings")]
	[InlineData("LC", "LCNext", "VehicleSel")]
	[InlineData("LC", "LCHome", "Menu")]
	[InlineData("LF", "LFRetry", "Level1")]
	[InlineData("LF", "LFHome", "Menu")]
	public void PanelButtonsLoadTheirScenes(string panel, string button, string scene)
	{
		Reach(panel);
		GameManager before = GameObject.Find("Player").GetComponent<GameManager>();
		Host.Run("click " + button);
		Assert.Equal(scene, Application.loadedLevelName);
		// A destroyed Unity object converts to false, so this checks that the old level's
		// GameManager went with the scene load.
		Assert.False(before);
	}

	[Theory]
	[InlineData("P", "PMgames", "OpenURL: market://search?q=pub:Sample+Play+Studio")]
	[InlineData("LC", "LCmGames", "OpenURL: market://search?q=pub:Sample+Play+Studio")]
	[InlineData("LC", "LCShare", "webViewClass: share")]
	[InlineData("LF", "LFmGames", "OpenURL: market://search?q=pub:Sample+Play+Studio")]
	[InlineData("LF", "LFShare", "webViewClass: share")]
	public void PanelButtonsReachTheAdsManager(string panel, string button, string logged)
	{
		Reach(panel);
		// These buttons show their effect only as a log line.
		Host.Run("click " + button);
		Assert.True(Logged(logged));
	}
}
