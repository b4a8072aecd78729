/*
 * Holds one row of floor reference data, filled from a column-name-to-text dictionary by
 * LoadByLine and reachable afterwards by its Index through the shared static cacheMap.
 */
using System;
using System.Collections.Generic;

public class RefFloor : RefBase
{
    public static Dictionary<int, RefFloor> cacheMap = new Dictionary<int, RefFloor>();

    public int Index;

    public int WorldIndex;

    public MachiningType MachiningType;

    public double BaseGain;

    public double GainMul;

    public double BasePrice;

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
        this.WorldIndex = this.GetInt(_value, "WorldIndex", "0", _line);
        this.MachiningType = this.GetEnum<MachiningType>(_value, "MachiningType", "Cut", _line);
        this.BaseGain = this.GetDouble(_value, "BaseGain", string.Empty, _line);
        this.GainMul = this.GetDouble(_value, "GainMul", string.Empty, _line);
        this.BasePrice = this.GetDouble(_value, "BasePrice", string.Empty, _line);
    }
}
