using UnityEngine;

/// <summary>
/// Starts the breeders below it on the waypoints under its "MoveRoot" child.
/// </summary>
public class BreederMgr : MonoBehaviour
{
    private void Start()
    {
        Transform moveRoot = transform.Find("MoveRoot");
        foreach (BreederProxy breeder in GetComponentsInChildren<BreederProxy>())
        {
            breeder.SetMoveRoot(moveRoot);
            breeder.StartMove();
        }
    }

    /// <summary>
    /// A breeder is done with its waypoints: the indicator points are hidden until IndicatorMgr shows
    /// the one it heads for.
    /// </summary>
    public void RefreshIndicatorPoint()
    {
        foreach (Transform t in transform.root.GetComponentsInChildren<Transform>(true))
        {
            if (t.CompareTag("CusIndicator"))
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
