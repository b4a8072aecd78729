using System.Collections.Generic;
using LorraVia.Bundles.Internal;

/// <summary>
/// The guns staff can carry, and whether shooting is allowed.
/// </summary>
public class GunMgr : Singleton<GunMgr>
{
    public bool isCanShoot = true;

    /// <summary>
    /// Gun prefab paths by gun id, from "Config/gun" (id=path lines).
    /// </summary>
    public Dictionary<int, string> gunList { get; } = new Dictionary<int, string>();

    public GunMgr()
    {
        foreach (KeyValuePair<string, string> pair in Utils.GetConfig("gun"))
        {
            gunList[int.Parse(pair.Key)] = pair.Value;
        }
    }
}
