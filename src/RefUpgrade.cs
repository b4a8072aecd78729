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
    /// Value curve: FirstValue + Level * LevelValue. Cost curve: FirstCost * CostGrowth ^ Level.
    /// </summary>
    public float FirstValue;

    /// <summary>
    /// The value fields are float, while the cost fields below are double, which gives the costs a
    /// wider range and more precision as they grow across levels.
    /// </summary>
    public float LevelValue;

    public double FirstCost;

    public double CostGrowth;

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
        this.UsingType = this.GetEnum<UsingType>(_value, "UsingType", "Worker", _line);
        this.UpgradeType = this.GetEnum<UpgradeType>(_value, "UpgradeType", "Count", _line);
        this.Desc = this.GetString(_value, "Desc", string.Empty, _line);
        this.Icon = this.GetString(_value, "Icon", string.Empty, _line);
        this.MaxLv = this.GetInt(_value, "MaxLv", string.Empty, _line);
        this.FirstValue = this.GetFloat(_value, "FirstValue", string.Empty, _line);
        this.LevelValue = this.GetFloat(_value, "LevelValue", string.Empty, _line);
        this.FirstCost = this.GetDouble(_value, "FirstCost", string.Empty, _line);
        this.CostGrowth = this.GetDouble(_value, "CostGrowth", string.Empty, _line);
    }
}
