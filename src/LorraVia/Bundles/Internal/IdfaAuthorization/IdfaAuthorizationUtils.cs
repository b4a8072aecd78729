namespace LorraVia.Bundles.Internal.IdfaAuthorization
{
	/// <summary>
	/// Static with no fields, so it can be called before any scene object exists.
	/// </summary>
	public static class IdfaAuthorizationUtils
	{
		public static bool IsAttEnabled()
		{
			// App Tracking Transparency exists only on iOS 14.5+, never on this stand-in device.
			return false;
		}
	}
}
