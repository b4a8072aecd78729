using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks a restaurant waiter with the NavMeshAgent on the same object and tells it when it arrives.
/// </summary>
public class WaiterAgent : MonoBehaviour
{
    /// <summary>
    /// The waiter this agent walks; set by WaiterProxy.Setup.
    /// </summary>
    public WaiterProxy proxy;

    private NavMeshAgent nav;
    private bool isMoving;

    private void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
    }

    public void MoveTo(Vector3 pos)
    {
        nav.enabled = true;
        nav.isStopped = false;
        nav.SetDestination(pos);
        isMoving = true;
    }

    private void Update()
    {
        if (isMoving && nav.remainingDistance <= nav.stoppingDistance)
        {
            isMoving = false;
            proxy.ArriveNav();
        }
    }
}
