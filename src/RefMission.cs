/*
 * Holds one mission reference row, parsing its currency, description, target count, mission type
 * and target line from a column dictionary, and indexes the object by Index in the static
 * cacheMap.
 */
using System;
using System.Collections.Generic;

public class RefMission : RefBase
{
    public static Dictionary<int, RefMission> cacheMap = new Dictionary<int, RefMission>();

    public int Index;

    public CurrencyType CurrencyType;

    public string Desc;

    public int TargetNum;

    public MissionType MissionType;

    public int TargetLine;

    public override string GetFirstKeyName()
    {
        return "Index";
    }

    public override void LoadByLine(Dictionary<string, string> _value, int _line)
    {
        if (_line == 0)
        {
            // The key is read before the fields below are parsed, but the same instance is stored,
            // so the assignments that follow are still seen through cacheMap.
            cacheMap.Add(RefBase.GetInt(ref _value, "Index"), this);
        }
        this.Index = this.GetInt(_value, "Index", "0", _line);
        this.CurrencyType = this.GetEnum<CurrencyType>(_value, "CurrencyType", "Gold", _line);
        this.Desc = this.GetString(_value, "Desc", string.Empty, _line);
        this.TargetNum = this.GetInt(_value, "TargetNum", string.Empty, _line);
        this.MissionType = this.GetEnum<MissionType>(_value, "MissionType", "UnlockLine", _line);
        this.TargetLine = this.GetInt(_value, "TargetLine", string.Empty, _line);
    }
}
