using UnityEngine;

/// <summary>
/// The food half of the machine: the product waiting in it.
/// </summary>
public partial class MachineProxy
{
    /// <summary>
    /// Seconds from a product coming in to its sale.
    /// </summary>
    private const float WORK_TIME = 0.5f;

    /// <summary>
    /// Lines up the next product in the food rank, carrying this machine's gain for the sale, hooks
    /// the clip's events that bring it in and strip it, and starts the cycle: the clip's
    /// "ChangeProduction" event brings the product in, and Hit sells it after duration.
    /// </summary>
    private void InitFood()
    {
        this.foodRank = base.transform.Find("foodRank");
        this.eventMgr.AddAnimEvent("ChangeProduction", this.ChangeProduction);
        this.eventMgr.AddAnimEvent("PutProduction", this.PutProduction);
        ProductionProxy food = ObjectPool.Instance<ProductionProxy>().Get(this.foodRank);
        // First in the rank, before any sold product still waiting there for the pool.
        food.transform.SetAsFirstSibling();
        food.ContinueMove(GameMgr.Instance.factoryInfo.GetGain(this.type), this.type);
        this.duration = WORK_TIME;
        this.RefreshAnimSpeed();
        this.countTimer = 0f;
        this.isWork = true;
        this.anim.SetBool("work", true);
        this.eventMgr.OnAnimEvent("ChangeProduction");
    }
}
