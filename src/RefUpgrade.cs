using System;
using System.Collections.Generic;

public class RefUpgrade : RefBase
{
    public static Dictionary<int, RefUpgrade> cacheMap = new Dictionary<int, RefUpgrade>();

    public int Index;

    public UsingType UsingType;

    public UpgradeType UpgradeType;

    public string Desc;

    public string Icon;

    public int MaxLv;

    /// <summary>
    /// Must name the same column that LoadByLine reads as the cache key, here "Index".
    /// </summary>
    public override string GetFirstKeyName()
    {
        return "Index";
    }

    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        if (_line == 0)
        {
            cacheMap.Add(RefBase.GetInt(ref _value, "Index"), this);
        }
    }
}
