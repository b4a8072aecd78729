/// <summary>
/// Game-wide switches.
/// </summary>
public static class Global
{
    /// <summary>
    /// Whether the bank's money view is open; removing a cook closes it.
    /// </summary>
    public static bool isBankOpen;
}
