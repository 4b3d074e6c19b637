using System;

namespace AppodealAds.Unity.Api
{
	public class AODAdRequest
	{
		public const string Version = "0.0.1";
		
		// Debug Settings
		
		public const string TestDeviceSimulator = "SIMULATOR";
		
		
		public AODAdRequest()
		{

		}
	}


	public class AdFailedToLoadEventArgs : EventArgs
	{
		public AdFailedToLoadEventArgs(){}

		//
		// Summary:
		//     Gets or sets a System.String object for the message describing why the ad
		//     failed to load.
		//
		// Returns:
		//     A System.String object for the message given.
		public string Message { get; set; }
	}
	public class AdRewardUserEventArgs : EventArgs
	{
		public AdRewardUserEventArgs(){}
		
		//
		// Summary:
		//     Gets or sets a System.Int32 object for received amount in amount
		//
		// Returns:
		//     A System.Int32 object for the message given.
		public int Amount { get; set; }
	}

}
