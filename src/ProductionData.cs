using System.Collections.Generic;

/// <summary>
/// One production record: a pack piece's material, amount and progress in its formula (order).
/// </summary>
public class ProductionData
{
    public MachiningType matSubType;

    public MachiningType dependsType;

    public int order;

    public int subType;

    public double amount;

    public bool pack;

    public float progress;

    public string res;

    public MachiningState state;

    /// <summary>
    /// Files the record with the other records of its formula.
    /// </summary>
    public void AddData()
    {
        DataManager.Instance.GetContainer<List<ProductionData>>(order).Add(this);
    }
}
