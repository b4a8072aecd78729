/// <summary>
/// The food half of the machine: the product waiting in it.
/// </summary>
public partial class MachineProxy
{
    /// <summary>
    /// Lines up the next product in the food rank, carrying this machine's gain for the sale, and
    /// hooks the clip's events that bring it in and strip it.
    /// </summary>
    private void InitFood()
    {
        this.foodRank = base.transform.Find("foodRank");
        this.eventMgr.AddAnimEvent("ChangeProduction", this.ChangeProduction);
        this.eventMgr.AddAnimEvent("PutProduction", this.PutProduction);
        ObjectPool.Instance<ProductionProxy>().Get(this.foodRank).ContinueMove(GameMgr.Instance.factoryInfo.GetGain(this.type), this.type);
    }
}
