using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks a restaurant cook with the NavMeshAgent on the same object.
/// </summary>
public class WorkerAgent : MonoBehaviour
{
    private NavMeshAgent nav;

    private void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
    }

    public void MoveTo(Vector3 pos)
    {
        nav.enabled = true;
        nav.isStopped = false;
        nav.SetDestination(pos);
    }
}
