using System.Collections.Generic;

/// <summary>
/// A sign-in table row: Index is the day of the sign-in cycle (1 = first day).
/// </summary>
public class RefSign : RefBase
{
    public static Dictionary<int, RefSign> cacheMap = new Dictionary<int, RefSign>();

    public int Index;

    public override string GetFirstKeyName()
    {
        return "Index";
    }

    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        this.Index = this.GetInt(_value, "Index", "0", _line);
    }
}
