namespace LorraVia.Bundles.Internal
{
	/// <summary>
	/// The ad format a load request is for.
	/// </summary>
	public enum RequestType
	{
		Reward,
		Inter,
		Banner
	}
}
