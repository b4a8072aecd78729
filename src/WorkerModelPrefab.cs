using System.Collections.Generic;
using LorraVia.Bundles.Internal;

/// <summary>
/// Staff model prefab paths by model id, from "Config/workerModel" (id=path lines).
/// </summary>
public class WorkerModelPrefab : Singleton<WorkerModelPrefab>
{
    public Dictionary<int, string> modelList { get; } = new Dictionary<int, string>();

    public WorkerModelPrefab()
    {
        foreach (KeyValuePair<string, string> pair in Utils.GetConfig("workerModel"))
        {
            modelList[int.Parse(pair.Key)] = pair.Value;
        }
    }
}
