/// <summary>
/// Game-wide ids.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The premium currency (diamonds), the one the tip costs.
    /// </summary>
    public const int magicID = (int)CurrencyType.Diamond;
}
