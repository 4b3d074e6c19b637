/*
 * Checks the ad manager from game start through the test host, using its state, the log and the
 * plugin stub's fields. Each test instance serves bodies from a dictionary through a local
 * HttpListener and records every path requested. It also builds a temporary data folder whose
 * setup file points the primary and backup config addresses at that server. A test fills the
 * dictionary before Start hands the folder to Host.Start, online or offline. Dispose stops the
 * server, deletes the folder and fails the test if an error was logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using com.bribevia.moregames;
using UnityEngine;
using Xunit;

/// <summary>
/// The ad layer from the first scene on, with the config served from 127.0.0.1 through a
/// temporary copy of the Resources folder whose EditorDetails points there.
/// </summary>
public class AdTests : IDisposable
{
	readonly HttpListener server = new HttpListener();
	/// <summary>
	/// Response bodies keyed by request path, such as "/primary.xml"; Serve answers any other path
	/// with 404, so a test makes a download fail by leaving its path out.
	/// </summary>
	readonly Dictionary<string, string> files = new Dictionary<string, string>();
	/// <summary>
	/// Every path the server was asked for, in order; the tests use it to tell whether the primary
	/// and backup configs were fetched.
	/// </summary>
	readonly List<string> asked = new List<string>();
	readonly string url;
	/// <summary>
	/// A fresh temporary folder passed to Host.Start and deleted in Dispose; its Resources
	/// subfolder holds only the local config and the rewritten setup file.
	/// </summary>
	readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public AdTests()
	{
		// Binding to port 0 lets the system choose a free port; it is read and released so the
		// HttpListener can take it for the server address.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		server.Prefixes.Add(url);
		server.Start();
		// Serve runs in the background for the life of the test, so requests made while the host
		// runs are answered.
		Task.Run(Serve);
		string source = Path.Combine(Host.SourceFolder(), "Resources");
		Directory.CreateDirectory(Path.Combine(data, "Resources"));
		File.Copy(Path.Combine(source, "allcomman.xml"), Path.Combine(data, "Resources", "allcomman.xml"));
		string details = File.ReadAllText(Path.Combine(source, "EditorDetails.xml"));
		// Rewrites the primary and backup config addresses to primary.xml and backup.xml on this
		// server, leaving the rest of the setup file as it is.
		details = Regex.Replace(details, "<XmlUrl>.*</XmlUrl>", "<XmlUrl>" + url + "primary.xml</XmlUrl>");
		details = Regex.Replace(details, "<BackUpXmlUrl>.*</BackUpXmlUrl>", "<BackUpXmlUrl>" + url + "backup.xml</BackUpXmlUrl>");
		File.WriteAllText(Path.Combine(data, "Resources", "EditorDetails.xml"), details);
	}

	async Task Serve()
	{
		while (server.IsListening)
		{
			HttpListenerContext context = await server.GetContextAsync();
			string path = context.Request.Url.AbsolutePath;
			lock (asked)
				asked.Add(path);
			if (files.TryGetValue(path, out string body))
			{
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			else
				context.Response.StatusCode = 404;
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
		// Fails every test after which the log holds a line starting with "Error", which is how
		// Debug.LogError lines begin.
		Assert.DoesNotContain(Engine.log, line => line.StartsWith("Error"));
	}

	// A served config: the publisher names its source; icons and the menu ad image come from here.
	string Config(string publisher, bool menuAd)
	{
		// Popup template: {0} becomes menu, complete or fail, so for fail the icons are
		// fail-left.png and fail-right.png on this server, of which Start serves only the left
		// one.
		string popup = "leftlinkto='https://games.example/{0}-left' rightlinkto='https://games.example/{0}-right' lefticonlinkto='" + url + "{0}-left.png' righticonlinkto='" + url + "{0}-right.png'";
		// The first field of st is 1 when menuAd is set and 0 otherwise; the rest of st and
		// popupst stay fixed across tests.
		return "<gameconfigs><g2 st='" + (menuAd ? 1 : 0) + "_1_23_0' popupst='03'/><publisher name='" + publisher + "'/>"
			+ "<MoreGames url='com.example.more'/><Promo code='Sunny'/>"
			+ "<mg1 linkto='https://games.example/mg1' exitlinkto='https://games.example/exit1'/><mg2 linkto='https://games.example/mg2' exitlinkto='https://games.example/exit2'/>"
			+ "<menupopup " + string.Format(popup, "menu") + "/><levelcompletepopup " + string.Format(popup, "complete") + "/><levelfailpopup " + string.Format(popup, "fail") + "/>"
			+ "<mpad img1='" + url + "menuad.png' img2='" + url + "menuad2.png' linkto='https://games.example/menuad'/></gameconfigs>";
	}

	OBMENOAdsManager Start(bool online)
	{
		// Served in every test, so the level-fail left icon downloads when a served config points
		// there, while its right icon gets 404.
		files["/fail-left.png"] = "png";
		Host.Start(online, data);
		Host.Run("wait 0.1");
		return OBMENOAdsManager.Instance;
	}

	static bool Logged(string text)
	{
		return LevelTests.Logged(text);
	}

	[Fact]
	public void StartUpReadsTheSetupAndTheLocalConfigOfflineThenGoesOn()
	{
		OBMENOAdsManager ads = Start(false);
		Assert.Equal("com.calvivia.archery3d", AdIDs.GamePackageName);
		Assert.Equal(90, AdIDs.AdDelayTime);
		Assert.True(Logged("Appodeal: initialized for ad types 3"));
		Assert.Equal("1_1_23_1", ads.CurrentIDInfo);
		Assert.Equal("023", ads.CurrentIDPopupInfo);
		Assert.True(ads.IsMenuAdOn && ads.IsNoAdsButton);
		Assert.Equal("1", ads.AppodealData);
		Assert.Equal("23", ads.AdmobXmlData);
		Assert.Equal("https://bribevia.example/mg/portrait.html", ads.MoreGamesURL);
		Assert.Equal("https://bribevia.example/mg/exit-portrait.html", ads.ExitPageURL);
		Assert.Equal("https://bribevia.example/games/fail-right", ads.LevelFailPopup.RightIconURL);
		Assert.True(Logged("GPlus: button created"));
		Assert.Empty(asked);
		Assert.Equal("Splash", Application.loadedLevelName);
		Host.Run("wait 0.5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("/primary.xml", "Primary")]
	[InlineData("/backup.xml", "Backup")]
	[InlineData(null, "Sample+Play+Studio")]
	[InlineData("/backup.xml", "Backup", "<html><head><meta charset='utf-8'></head><body>Service unavailable</body></html>")]
	public void OnlineConfigComesFromPrimaryElseBackupElseLocal(string served, string publisher, string primaryPage = null)
	{
		// The last case serves an HTML page as the primary config and the real config as backup,
		// so the page must be rejected and the backup used.
		if (primaryPage != null)
			files["/primary.xml"] = primaryPage;
		if (served != null)
			files[served] = Config(publisher, false);
		OBMENOAdsManager ads = Start(true);
		Assert.Equal(publisher, ads.PublisherName);
		Assert.Equal(served == null ? "PROMO2015" : "Sunny", ads.PromoCode);
		// The left fail icon is loaded only when a served config pointed it at /fail-left.png.
		Assert.Equal(served != null, ads.LevelFailPopup.LeftIconTexture != null);
		Assert.Contains("/primary.xml", asked);
		// The backup is asked for exactly when the primary did not supply the config.
		Assert.Equal(served != "/primary.xml", asked.Contains("/backup.xml"));
		Host.Run("wait 0.5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuAdShowsOnlineAndATapOnItOpensItsLinkAndGoesOn()
	{
		files["/primary.xml"] = Config("Primary", true);
		files["/menuad.png"] = "png";
		OBMENOAdsManager ads = Start(true);
		Assert.Contains("object MenuAd", LevelTests.Show());
		Assert.Same(ads.MenuAdTexture, GameObject.Find("MenuAd").renderer.material.mainTexture);
		// The menu ad holds the game on Splash well past the time it otherwise takes to reach
		// Menu, until it is tapped.
		Host.Run("wait 2");
		Assert.Equal("Splash", Application.loadedLevelName);
		Host.Run("click MenuAd");
		Assert.True(Logged("OpenURL: https://games.example/menuad"));
		Host.Run("wait 0.02");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ClosingTheMenuAdOrAnImageThatFailsGoesOn(bool imageServed)
	{
		files["/primary.xml"] = Config("Primary", true);
		if (imageServed)
			files["/menuad.png"] = "png";
		Start(true);
		// With or without a loaded image, closing removes the ad and the game moves on without
		// opening a link.
		Host.Run("click CloseButton");
		Assert.DoesNotContain("object MenuAd", LevelTests.Show());
		Host.Run("wait 0.6");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Logged("OpenURL"));
	}

	[Fact]
	public void InterstitialsFollowTheConfigTheNoAdsPrefAndTheDelay()
	{
		OBMENOAdsManager ads = Start(true);
		ads.ShowAd(GameState.GAME_PLAY);
		Assert.True(Logged("Appodeal: ad shown") && !Logged("AdMob: interstitial shown"));
		Assert.False(GPlus.Instance.shown);
		ads.ShowAd(GameState.LEVEL_COMPLETE);
		Assert.True(GPlus.Instance.shown);
		Assert.True(Logged("AdMob: interstitial shown"));
		// Cleared so the next checks see only new lines; otherwise the interstitial shown just
		// before would still be found.
		Engine.log.Clear();
		ads.ShowAd(GameState.LEVEL_FAIL);
		Assert.False(Logged("AdMob: interstitial shown"));
		// The next interstitial is logged as loaded between 74.9 and 75.1 seconds later.
		Host.Run("wait 74.9");
		Assert.False(Logged("AdMob: interstitial loaded"));
		Host.Run("wait 0.2");
		Assert.True(Logged("AdMob: interstitial loaded"));
		// With the NoAds pref set to "true", game play shows neither the Appodeal ad nor GPlus.
		PlayerPrefs.SetString("NoAds", "true");
		ads.ShowAd(GameState.GAME_PLAY);
		Assert.False(Logged("Appodeal: ad shown"));
		Assert.False(GPlus.Instance.shown);
	}

	[Fact]
	public void InterstitialsShowAgainOnceTheDelayIsOver()
	{
		OBMENOAdsManager ads = Start(false);
		// A zero delay lets a second interstitial show only 0.02 seconds after the first, so two
		// are logged.
		AdIDs.AdDelayTime = 0;
		ads.ShowAd(GameState.LEVEL_COMPLETE);
		Host.Run("wait 0.02");
		ads.ShowAd(GameState.LEVEL_FAIL);
		Assert.Equal(2, Engine.log.FindAll(line => line == "AdMob: interstitial shown").Count);
		Assert.False(GPlus.Instance.shown);
	}

	[Fact]
	public void PopupAdsShowForListedStatesWithTheirIconsAndLinks()
	{
		files["/primary.xml"] = Config("Primary", false);
		OBMENOAdsManager ads = Start(true);
		// Level complete brings no popup with this config, while level fail does.
		ads.ShowPopupAd(GameState.LEVEL_COMPLETE);
		Assert.Null(UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>());
		ads.ShowPopupAd(GameState.LEVEL_FAIL);
		OBMENOPopupAd popup = UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>();
		Assert.Equal("com.example.more", popup.PublisherName);
		Assert.Same(ads.LevelFailPopup.LeftIconTexture, popup.LeftIcon.renderer.material.mainTexture);
		Assert.Null(popup.RightIcon.renderer.material.mainTexture);
		Assert.Equal(6.75f, popup.RightIcon.transform.position.x, 3);
		Assert.Equal(-6.75f, popup.LeftIcon.transform.position.x, 3);
		Host.Run("click LeftIcon");
		Assert.True(Logged("OpenURL: https://games.example/fail-left"));
		Host.Run("click RightIcon");
		Assert.True(Logged("OpenURL: https://games.example/fail-right"));
		Host.Run("click MoreGames");
		Assert.True(Logged("OpenURL: market://details?id=com.example.more"));
		ads.HidePopupAd();
		Assert.DoesNotContain("LeftIcon", LevelTests.Show());
		ads.ShowPopupAd();
		Assert.Contains("object LeftIcon", LevelTests.Show());
	}

	[Fact]
	public void NativeCallsReachThePluginWithTheirValues()
	{
		OBMENOAdsManager ads = Start(false);
		AdIDs.GameUrl = "https://games.example/icecream";
		AdIDs.GameName = "Ice Cream";
		AdIDs.Description = "Deliver it cold";
		ads.ShowMoreGames();
		Assert.True(Logged("OpenURL: market://search?q=pub:Sample+Play+Studio"));
		ads.Share();
		Assert.True(Logged("share https://games.example/icecream \"Ice Cream\nDeliver it cold\""));
		ads.ShowRatePopup();
		Assert.True(Logged("webViewClass: rate Ice Cream"));
		ads.ShowToast("Hello");
		Assert.True(Logged("webViewClass: toast Hello"));
		ads.AndroidCallNonStatic();
		Assert.True(Logged("webViewClass: view set up"));
		ads.AndroidCallStatic();
		Assert.True(Logged("web view https://bribevia.example/mg/portrait.html for com.calvivia.archery3d"));
	}

	[Fact]
	public void EscapeOpensTheExitPageAndClosesWhatIsOpen()
	{
		OBMENOAdsManager ads = Start(false);
		Host.Run("key Escape");
		Assert.Equal(ads.ExitPageURL, webViewClass.webView);
		Host.Run("key Escape");
		Assert.Null(webViewClass.webView);
		Assert.False(ads.IsExitShowing);
		ads.AndroidCallStatic();
		ads.IsMoreGamesShowing = true;
		Host.Run("key Escape");
		Assert.Null(webViewClass.webView);
		Assert.False(ads.IsMoreGamesShowing);
		Host.Run("key Escape");
		Host.Run("send OBMENOAdsManager unityhideWebView");
		Assert.False(ads.IsExitShowing);
		ads.ShowGplus();
		Host.Run("send OBMENOAdsManager unityhideGplus");
		// After the hide message, GPlus stays hidden at 2.1 seconds and is shown again by 2.6
		// seconds.
		Host.Run("wait 2.1");
		Assert.False(GPlus.Instance.shown);
		Host.Run("wait 0.5");
		Assert.True(GPlus.Instance.shown);
	}

	[Fact]
	public void PromoCodeIsAcceptedOnceInAnyCase()
	{
		OBMENOAdsManager ads = Start(false);
		ads.ShowPromoPopup("Enter your code");
		Assert.Equal("OBMENOAdsManager PromoCallBack", webViewClass.promo);
		// Matching ignores case: Promo2015 is accepted for the code PROMO2015, and a second use is
		// refused.
		Host.Run("send OBMENOAdsManager PromoCallBack Promo2015");
		// Only webViewClass.UnitySendMessage clears promo, so this shows the answer went through
		// the plugin stub.
		Assert.Null(webViewClass.promo);
		Assert.True(Logged("toast PromoCode is correct.."));
		Host.Run("send OBMENOAdsManager PromoCallBack PROMO2015");
		Assert.True(Logged("toast PromoCode used already"));
		Host.Run("send OBMENOAdsManager PromoCallBack PROMO2016");
		Assert.True(Logged("toast PromoCode is incorrect.."));
	}

	[Fact]
	public void SavedAdSetupIsReadBack()
	{
		Start(false);
		AdIDs.Admob_ID = "admob-unit";
		AdIDs.XML_Url = url + "saved.xml";
		AdIDs.Xml_ID = 3;
		AdIDs.IsPortraitGame = false;
		AdIDs.NextLevelLoadTime = 1.5f;
		AdIDs.AdDelayTime = 30;
		AdIDs.GoogleIABKey = "iab-key";
		OBMENOReadXML.SaveAdDetails();
		AdIDs.Admob_ID = AdIDs.XML_Url = AdIDs.GoogleIABKey = null;
		AdIDs.Xml_ID = 0;
		AdIDs.IsPortraitGame = true;
		AdIDs.NextLevelLoadTime = AdIDs.AdDelayTime = 0;
		OBMENOReadXML.GetAdDetails();
		Assert.Equal("admob-unit", AdIDs.Admob_ID);
		Assert.Equal(url + "saved.xml", AdIDs.XML_Url);
		Assert.Equal(3, AdIDs.Xml_ID);
		Assert.False(AdIDs.IsPortraitGame);
		Assert.Equal(1.5f, AdIDs.NextLevelLoadTime);
		Assert.Equal(30, AdIDs.AdDelayTime);
		Assert.Equal("iab-key", AdIDs.GoogleIABKey);
	}

	[Fact]
	public void AdDemoScenesShowTheirAdsAndTheirButtonsLoadScenes()
	{
		Start(false);
		Host.Run("load GamePlay");
		Host.Run("wait 0.1");
		Assert.True(Logged("Appodeal: ad shown"));
		// Taken as a screen point, y = 740 on the stub's 800-pixel-high screen is GUI y 800 − 740
		// = 60 from the top, where GUI rects measure from.
		Host.Run("click 60 740");
		Host.Run("wait 0.1");
		Assert.Equal("LevelComplete", Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>());
		Assert.True(Logged("AdMob: interstitial shown"));
		Host.Run("click 170 740");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Host.Run("click 170 740");
		Host.Run("wait 0.1");
		Assert.Equal("LevelFail", Application.loadedLevelName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>());
		Host.Run("click 60 740");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
