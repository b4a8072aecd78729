/*
 * Holds one boost configuration row. LoadByLine reads it from a column-name dictionary, with Index
 * and BoostType defaulting to "0" and the other columns to empty strings, and GetRef fetches a row
 * by index through RefManager, using cacheMap as the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RefBoost : RefBase
{
    public static Dictionary<int, RefBoost> cacheMap = new Dictionary<int, RefBoost>();

    public int Index;

    public BoostType BoostType;

    public float Multiple;

    public int Time;

    public string IconStr;

    /// <summary>
    /// The key column named here is the same Index column that LoadByLine reads.
    /// </summary>
    public override string GetFirstKeyName()
    {
        return "Index";
    }

    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        this.Index = this.GetInt(_value, "Index", "0", _line);
        this.BoostType = this.GetEnum<BoostType>(_value, "BoostType", "0", _line);
        this.Multiple = this.GetFloat(_value, "Multiple", string.Empty, _line);
        this.Time = this.GetInt(_value, "Time", string.Empty, _line);
        this.IconStr = this.GetString(_value, "IconStr", string.Empty, _line);
    }

    public static RefBoost GetRef(int index)
    {
        return RefManager.Instance.GetProperty<RefBoost>(index, ref RefBoost.cacheMap);
    }
}
