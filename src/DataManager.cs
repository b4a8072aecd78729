using System.Collections.Generic;
using LorraVia.Bundles.Internal;

/// <summary>
/// Keeps the game's data containers by key.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    private readonly Dictionary<object, object> containerDic = new Dictionary<object, object>();

    /// <summary>
    /// The container of type T kept under key, made on first use. A null key gives a fresh
    /// container that is not kept.
    /// </summary>
    public T GetContainer<T>(object key) where T : new()
    {
        object container;
        if (key == null || !containerDic.TryGetValue(key, out container))
        {
            container = new T();
            if (key != null)
            {
                containerDic[key] = container;
            }
        }
        return (T)container;
    }
}
