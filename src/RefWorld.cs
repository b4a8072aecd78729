/*
 * Holds one world reference row with a name, icon and description, caches it by Index in the
 * static cacheMap, and GetRef looks a world up by that key.
 */
using System;
using System.Collections.Generic;

public class RefWorld : RefBase
{
    public static Dictionary<int, RefWorld> cacheMap = new Dictionary<int, RefWorld>();

    public int Index;

    public string Name;

    public string Icon;

    public string Desc;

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
        this.Index = this.GetInt(_value, "Index", "0", _line);
        this.Name = this.GetString(_value, "Name", string.Empty, _line);
        this.Icon = this.GetString(_value, "Icon", string.Empty, _line);
        this.Desc = this.GetString(_value, "Desc", string.Empty, _line);
    }

    /// <summary>
    /// Returns null when no world with that Index has been loaded, because TryGetValue sets result
    /// to its default on a miss.
    /// </summary>
    public static RefWorld GetRef(int index)
    {
        RefWorld result = null;
        RefWorld.cacheMap.TryGetValue(index, out result);
        return result;
    }
}
