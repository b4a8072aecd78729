using System.Collections.Generic;
using LorraVia.Bundles.Internal;

/// <summary>
/// Game settings from "Config/game".
/// </summary>
public class DGame : Singleton<DGame>
{
    public class ItemData
    {
        /// <summary>
        /// Prefix of the staff save keys.
        /// </summary>
        public string KeyMoney;
    }

    public class UpgradeData
    {
        /// <summary>
        /// Cooks per world: world w owns the staff indices from w * WorkerMax.
        /// </summary>
        public int WorkerMax;

        /// <summary>
        /// Waiters per world, in the same way.
        /// </summary>
        public int WaiterMax;
    }

    public ItemData Item { get; } = new ItemData();

    public UpgradeData Upgrade { get; } = new UpgradeData();

    public DGame()
    {
        Dictionary<string, string> config = Utils.GetConfig("game");
        Item.KeyMoney = config["KeyMoney"];
        Upgrade.WorkerMax = int.Parse(config["WorkerMax"]);
        Upgrade.WaiterMax = int.Parse(config["WaiterMax"]);
    }
}
