namespace LorraVia.Bundles.Internal.IdfaAuthorization
{
	/// <summary>
	/// Static with no fields, so it can be called before any scene object exists.
	/// </summary>
	public static class IdfaAuthorizationUtils
	{
		public static bool IsAttEnabled()
		{
			return default(bool);
		}
	}
}
