using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

/// <summary>
/// Walks a breeder through the children of moveRoot in order and, after the last one, ends up
/// heading to a target from IndicatorMgr.
/// </summary>
public class BreederProxy : MonoBehaviour
{
    private NavMeshAgent nav;
    private Animator anim;
    private Transform moveRoot;
    private Transform chickenRoot;
    private BreederState state;
    private int curIndex;
    private Transform navTarget;
    private float stopDis;

    private AnimEventMgr eventMgr;

    private void Awake()
    {
        nav = transform.GetComponent<NavMeshAgent>();
        anim = transform.Find("animRoot/aliens_bory_market").GetComponent<Animator>();
        eventMgr = transform.Find("animRoot/aliens_bory_market").GetComponent<AnimEventMgr>();

        // Arrival is judged by this class's own distance test against the agent's configured
        // stopping distance, cached once here.
        stopDis = nav.stoppingDistance;
        chickenRoot = transform.Find("chickenRoot");

        // The string keys tie these handlers to animation events, so renaming an event in the clip
        // silently unbinds its handler.
        eventMgr.AddAnimEvent("ArriveText", ArriveText);
        eventMgr.AddAnimEvent("ChangeChicken", ChangeChicken);
    }

    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        // Reactivates only direct children; deeper descendants keep their current active state.
        for (var i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void Update()
    {
        // Only MoveToGet is driven per frame; every other state leaves the agent as SwitchState last
        // set it.
        if(state == BreederState.MoveToGet)
        {
            if (nav.enabled)
            {
                if (nav.isStopped)
                {
                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);
                }
                else
                {
                    // A target tagged "CusIndicator" is a final stop: the agent halts, and on the
                    // next frame the stopped branch zeroes the animation. No waypoint index
                    // advances.
                    if (navTarget.CompareTag("CusIndicator"))
                    {
                        if (Vector3.Distance(transform.position, navTarget.position) < stopDis)
                        {
                            nav.isStopped = true;
                        }
                        else
                        {
                            anim.SetFloat("forward", 0.5f);
                            anim.SetFloat("turn", 0f);
                        }
                    }
                    else
                    {

                        // Reaching a waypoint moves to the next child. Past the last child, the
                        // breeder heads for the indicator target that SwitchState(MoveToPut) sets.
                        if (Vector3.Distance(transform.position, navTarget.position) < stopDis)
                        {
                            curIndex += 1;
                            if (curIndex >= moveRoot.childCount)
                            {
                                transform.root.GetComponentInChildren<BreederMgr>().RefreshIndicatorPoint();
                                SwitchState(BreederState.MoveToPut);
                                anim.SetFloat("forward", 0.5f);
                                anim.SetFloat("turn", 0f);
                            }
                            else
                            {
                                navTarget = moveRoot.GetChild(curIndex);
                                nav.SetDestination(navTarget.position);
                                anim.SetFloat("forward", 0.5f);
                                anim.SetFloat("turn", 0f);
                            }
                        }
                        else
                        {
                            anim.SetFloat("forward", 0.5f);
                            anim.SetFloat("turn", 0f);
                        }
                    }
                   
                }
            }
           
        }
    }

    /// <summary>
    /// Stops in place and advances the waypoint index. Get is chosen while waypoints remain, MoveToPut
    /// once the index runs past the last child.
    /// </summary>
    private void ArriveNav()
    {
        nav.isStopped = true;
        anim.SetFloat("forward", 0f);
        anim.SetFloat("turn", 0);

        transform.root.GetComponentInChildren<BreederMgr>().RefreshIndicatorPoint();

        curIndex += 1;
        if (curIndex >= moveRoot.childCount)
        {
            state = BreederState.MoveToPut;
        }
        else
        {
            state = BreederState.Get;
        }
    }

    /// <summary>
    /// A null root is ignored and the previous root is kept.
    /// </summary>
    public void SetMoveRoot(Transform _moveRoot)
    {
        if(_moveRoot != null)
        {
            moveRoot = _moveRoot;
        }
    }

    /// <summary>
    /// Guards SwitchState(MoveToGet), which reads moveRoot.GetChild and would throw without a root.
    /// </summary>
    public void StartMove()
    {
        if(moveRoot != null)
        {
            SwitchState(BreederState.MoveToGet);
        }
    }

    /// <summary>
    /// Anim event at the end of a stop: walks on to the next waypoint.
    /// </summary>
    private void ArriveText()
    {
        if (state == BreederState.Get)
        {
            state = BreederState.MoveToGet;
            navTarget = moveRoot.GetChild(curIndex);
            nav.isStopped = false;
            nav.SetDestination(navTarget.position);
        }
    }

    /// <summary>
    /// Anim event: the breeder holds a chicken while stopped at a waypoint and lets it go elsewhere.
    /// </summary>
    private void ChangeChicken()
    {
        if (state == BreederState.Get)
        {
            GetChicken();
        }
        else
        {
            chickenRoot.gameObject.SetActive(false);
        }
    }

    private void GetChicken()
    {
        chickenRoot.gameObject.SetActive(true);
    }

    public void SwitchState(BreederState _state)
    {
        switch (_state)
        {
            case BreederState.None:
                {
                    state = BreederState.None;
                }
                break;
            case BreederState.Idle:
                {
                    state = BreederState.Idle;

                    // Resetting the path while the agent is enabled, then disabling and re-enabling it,
                    // drops any pending path, so the agent stands still instead of resuming its old route.
                    nav.ResetPath();
                    nav.enabled = false;
                    nav.enabled = true;
                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);
                    
                }
                break;
            case BreederState.MoveToGet:
                {
                    state = BreederState.MoveToGet;

                    // MoveToGet always restarts from the first child, so moveRoot needs at least one
                    // child or GetChild throws.
                    curIndex = 0;
                    navTarget = moveRoot.GetChild(curIndex);
                    nav.enabled = true;
                    nav.SetDestination(navTarget.position);
                }
                break;
            case BreederState.Get:
                {
                    state = BreederState.Get;

                    nav.ResetPath();
                    nav.enabled = false;
                    nav.enabled = true;
                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);
                }
                break;
            case BreederState.MoveToPut:
                {
                    state = BreederState.MoveToPut;
                    // MoveToPut asks IndicatorMgr for a fresh target every time it is entered.
                    nav.SetDestination(transform.root.GetComponentInChildren<IndicatorMgr>().RefreshTarget().position);
                }
                break;

        }
    }
}
