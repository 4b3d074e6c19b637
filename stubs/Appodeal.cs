// Stand-in for the Appodeal ad SDK (an ad service, not rebuilt): it keeps what it was told and
// logs each ad it would show; no ad before initialize.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		internal static bool initialized;

		public static void disableNetwork(string network)
		{
			Debug.Log("Appodeal: network " + network + " disabled");
		}

		public static void initialize(string appKey, int adTypes)
		{
			initialized = true;
			Debug.Log("Appodeal: initialized for ad types " + adTypes);
		}

		public static void cache(int adTypes)
		{
			Debug.Log("Appodeal: caching ad types " + adTypes);
		}

		public static void show(int adTypes)
		{
			Debug.Log(initialized ? "Appodeal: ad shown, types " + adTypes : "Appodeal: not initialized, no ad");
		}
	}
}
