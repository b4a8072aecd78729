/*
 * Wraps Unity's asynchronous advertising-id request. When tracking is off and the caller opted in
 * for the current platform, the callback receives LimitedAdTrackingId instead of the id.
 */
using UnityEngine;

namespace LorraVia.Bundles.Internal.PrivacyHelpers
{
	public static class IdfaHelper
	{
		public const string LimitedAdTrackingId = "00000000-0000-0000-0000-000000000000";

		public static void RequestAdvertisingId(RequestAdvertisingIdCallback callBack, bool forceZerosForLimitedAdTrackingIos, bool forceZerosForLimitedAdTrackingAndroid)
		{
			// On platforms other than iOS and Android, forceZeros is false, so the raw id is
			// passed through.
			bool forceZeros = Application.platform == RuntimePlatform.IPhonePlayer ? forceZerosForLimitedAdTrackingIos
				: Application.platform == RuntimePlatform.Android && forceZerosForLimitedAdTrackingAndroid;
			Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) =>
				callBack(!trackingEnabled && forceZeros ? LimitedAdTrackingId : advertisingId, trackingEnabled, error));
		}

		public delegate void RequestAdvertisingIdCallback(string advertisingId, bool trackingEnabled, string error);
	}
}
