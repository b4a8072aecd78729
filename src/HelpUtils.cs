using System.Globalization;

public static class HelpUtils
{
    private static readonly string[] UNITS = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Money as short text: each step of a thousand takes the next unit, so 1234 reads "1.23K";
    /// below 1000 it is a whole number. Normal is the only unit set.
    /// </summary>
    public static string GetMoneyStr(double money, BigNumberUnitType type)
    {
        int unit = 0;
        while (money >= 1000 && unit < UNITS.Length - 1)
        {
            money /= 1000;
            unit++;
        }
        return money.ToString(unit == 0 ? "0" : "0.##", CultureInfo.InvariantCulture) + UNITS[unit];
    }
}
