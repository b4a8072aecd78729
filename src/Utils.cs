using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Config tables and the restaurant's seat points.
/// </summary>
public static class Utils
{
    private static readonly Dictionary<string, Dictionary<string, string>> configDic = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// The restaurant's seat points, registered by FarmSceneMgr. A customer's seat index is its place here.
    /// </summary>
    public static List<Transform> SeatPointList { get; } = new List<Transform>();

    /// <summary>
    /// The key=value lines of the Resources text "Config/&lt;name&gt;", read once.
    /// </summary>
    public static Dictionary<string, string> GetConfig(string name)
    {
        Dictionary<string, string> config;
        if (!configDic.TryGetValue(name, out config))
        {
            config = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Config/" + name).text.Split('\n'))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                {
                    config[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
            configDic[name] = config;
        }
        return config;
    }
}
