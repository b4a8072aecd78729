using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The class the engine starts. It keeps the current world and the game-wide flags.
/// </summary>
public class GameMgr : SingletonMonoBehavior<GameMgr>
{
    private const string AT_WORLD = "AT_WORLD";

    /// <summary>
    /// Cost in diamonds of one tip.
    /// </summary>
    public int tipCost = 10;

    /// <summary>
    /// The current world, saved so a restart comes back to it.
    /// </summary>
    public int AtWorld
    {
        get { return PlayerPrefs.GetInt(AT_WORLD, 0); }
        set { PlayerPrefs.SetInt(AT_WORLD, value); }
    }

    public bool IsNewWorld { get; set; }

    public bool IsFight { get; set; }

    public double diamond
    {
        get { return CurrencyMgr.Instance.Diamond; }
    }

    /// <summary>
    /// The current world's factory.
    /// </summary>
    public FactoryInfo factoryInfo { get; private set; }
}
