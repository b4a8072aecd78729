using UnityEngine;

namespace LorraVia.Bundles.Internal.PrivacyHelpers
{
	public static class IdfaHelper
	{
		public const string LimitedAdTrackingId = "00000000-0000-0000-0000-000000000000";

		/// <summary>
		/// The iOS and Android flags are separate, so each platform is configured independently.
		/// </summary>
		public static void RequestAdvertisingId(RequestAdvertisingIdCallback callBack, bool forceZerosForLimitedAdTrackingIos, bool forceZerosForLimitedAdTrackingAndroid)
		{
		}

		public delegate void RequestAdvertisingIdCallback(string advertisingId, bool trackingEnabled, string error);
	}
}
