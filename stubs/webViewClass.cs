// Stand-in for the game's native Android plugin com.bribevia.moregames.webViewClass (not
// rebuilt): each call logs what it would show; it keeps the web view that is open and the promo
// dialog that waits, whose answer the host sends back as the plugin would (UnitySendMessage).
using UnityEngine;

namespace com.bribevia.moregames
{
	public class webViewClass
	{
		public static webViewClass mContext = new webViewClass();
		public static string webView;
		public static string promo;

		public void setupViewStatic()
		{
			Debug.Log("webViewClass: view set up");
		}

		public static void showWebView(string url, string packageName)
		{
			webView = url;
			Debug.Log("webViewClass: web view " + url + " for " + packageName);
		}

		public static void hideWebView()
		{
			webView = null;
			Debug.Log("webViewClass: web view hidden");
		}

		public static void nativeshare(string url, string text)
		{
			Debug.Log("webViewClass: share " + url + " \"" + text + "\"");
		}

		public static void showRatePopup(string gameName)
		{
			Debug.Log("webViewClass: rate " + gameName);
		}

		public static void showPromo(string gameName, string objectName, string method, string description)
		{
			promo = objectName + " " + method;
			Debug.Log("webViewClass: promo dialog for " + gameName + ": " + description);
		}

		public static void showToastMessage(string message)
		{
			Debug.Log("webViewClass: toast " + message);
		}

		public static void UnitySendMessage(string objectName, string method, string text)
		{
			if (promo == objectName + " " + method)
				promo = null;
			GameObject.Find(objectName).SendMessage(method, text);
		}
	}
}
