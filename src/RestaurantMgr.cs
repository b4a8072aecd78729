using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The restaurants: each world's RestaurantInfo, and the Restaurant built in the scene.
/// </summary>
public class RestaurantMgr : Singleton<RestaurantMgr>
{
    private readonly Dictionary<int, RestaurantInfo> infoDic = new Dictionary<int, RestaurantInfo>();

    public RestaurantInfo GetInfo(int world)
    {
        RestaurantInfo info;
        if (!infoDic.TryGetValue(world, out info))
        {
            info = new RestaurantInfo(world);
            infoDic[world] = info;
        }
        return info;
    }

    /// <summary>
    /// The world's restaurant in the scene; null when that world is not built.
    /// </summary>
    public Restaurant GetRestaurant(int world)
    {
        foreach (Restaurant restaurant in Object.FindObjectsOfType<Restaurant>())
        {
            if (restaurant.worldIndex == world)
            {
                return restaurant;
            }
        }
        return null;
    }

    /// <summary>
    /// Cooks always work; waiters once the current world's restaurant is open.
    /// </summary>
    public bool GetCurLayerEnable(UsingType type)
    {
        return type == UsingType.Worker || GetInfo(GameMgr.Instance.AtWorld).IsUnlock;
    }
}
