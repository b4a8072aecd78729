/*
 * Hands out pooled components: the static ObjectPool makes one ObjectPool<T> per component type on
 * first request and keeps it, and each ObjectPool<T> gets and recycles GameObjects through PoolMgr
 * under the path "Prefab/" plus the type's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component pools over PoolMgr, one per type, each from the prefab "Prefab/&lt;type name&gt;".
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<Type, object> poolDic = new Dictionary<Type, object>();

    public static ObjectPool<T> Instance<T>() where T : Component
    {
        object pool;
        if (!poolDic.TryGetValue(typeof(T), out pool))
        {
            pool = new ObjectPool<T>();
            poolDic[typeof(T)] = pool;
        }
        return (ObjectPool<T>)pool;
    }
}

public class ObjectPool<T> where T : Component
{
    private readonly string path = "Prefab/" + typeof(T).Name;

    public T Get(Transform parent)
    {
        GameObject go = PoolMgr.Get(path);
        // Passing false keeps the prefab's local position, rotation and scale under the new
        // parent.
        go.transform.SetParent(parent, false);
        return go.GetComponent<T>();
    }

    public void Recycle(T target)
    {
        PoolMgr.Recycle(path, target.gameObject);
    }
}
