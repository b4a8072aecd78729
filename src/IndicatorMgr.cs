using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The points tagged "CusIndicator" below it, where a breeder ends its round.
/// </summary>
public class IndicatorMgr : MonoBehaviour
{
    private List<Transform> targetList;

    private void Awake()
    {
        // Made here, so a copy of the prefab never shares its prefab's list.
        targetList = new List<Transform>();
        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {
            if (t.CompareTag("CusIndicator"))
            {
                targetList.Add(t);
            }
        }
    }

    /// <summary>
    /// Picks one point at random and shows it.
    /// </summary>
    public Transform RefreshTarget()
    {
        Transform target = targetList[Random.Range(0, targetList.Count)];
        target.gameObject.SetActive(true);
        return target;
    }
}
