using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The one pool: inactive copies of Resources prefabs, kept per path. ObjectPool hands out components from it.
/// </summary>
public class PoolMgr : Singleton<PoolMgr>
{
    private static readonly Dictionary<string, Stack<GameObject>> poolDic = new Dictionary<string, Stack<GameObject>>();

    /// <summary>
    /// The prefab at a Resources path, for callers that instantiate it themselves.
    /// </summary>
    public GameObject GetPrefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    /// <summary>
    /// An active copy of the UI prefab "UI/&lt;name&gt;".
    /// </summary>
    public static GameObject GetUI(string name)
    {
        return Get("UI/" + name);
    }

    public static GameObject Get(string path)
    {
        Stack<GameObject> pool;
        if (poolDic.TryGetValue(path, out pool))
        {
            while (pool.Count > 0)
            {
                // Copies destroyed with their scene are dropped.
                GameObject go = pool.Pop();
                if (go != null)
                {
                    go.SetActive(true);
                    return go;
                }
            }
        }
        return Object.Instantiate(Resources.Load<GameObject>(path));
    }

    public static void Recycle(string path, GameObject go)
    {
        Stack<GameObject> pool;
        if (!poolDic.TryGetValue(path, out pool))
        {
            pool = new Stack<GameObject>();
            poolDic[path] = pool;
        }
        go.SetActive(false);
        pool.Push(go);
    }
}
