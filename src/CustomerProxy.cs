/*
 * Drives a pooled customer NPC through CustomerState using a NavMeshAgent, an Animator and a few
 * child effects. SetNavTarget and StartMove send it towards a seat point, and Update switches it
 * to Idle once it arrives. While eating, Update runs a short timer that pays gold and shows a
 * diamond button. Collecting the diamond leads to MoveOut and then None, which notifies
 * CustomerMgr and returns the object to the pool. SwitchState calls ArriveNav whenever the new
 * state leaves the agent without a path, so states that reset the path get their arrival reaction
 * in the same call. navTarget, seatIndex and the two timers are shared by Update, SwitchState and
 * ArriveNav.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class CustomerProxy : MonoBehaviour
{
    private NavMeshAgent nav;
    private Animator anim;
    private SeatView targetSeat;
    public CustomerState state { get; private set; }
    public bool isServicing { get; private set; }
    public bool isReviewer { get; private set; }
    private Transform navTarget;
    private float stopDis;
    /// <summary>
    /// -1 means the seat is not resolved yet. It is filled from navTarget's position in
    /// Utils.SeatPointList on the first MoveToSeat that finds it.
    /// </summary>
    private int seatIndex = -1;
    private int useIndex;   //point的索引
    private GameObject countGO;
    /// <summary>
    /// This default is replaced in Awake by the "review" value of the "customer" config.
    /// </summary>
    private int reviewerPercent = 15;  //review 概率
    private Image imgCount;
    /// <summary>
    /// Gates eatTimer in Update. Entering Eat sets it, and it is cleared once payment has run so
    /// that the payment happens only once.
    /// </summary>
    private bool canCount = false;
    private float eatTimer = 0;
    /// <summary>
    /// Seconds of eating before the customer pays, counted by eatTimer.
    /// </summary>
    private float eatDuration = 0.2f;
    private ProductionProxy eatTarget = null;
    private Transform moneyPoint;
    private Transform fxPoint;
    private Button btnDiamond;
    /// <summary>
    /// This default is replaced in Awake by the "happy" config value.
    /// </summary>
    private int eatFXPercent = 70;
    private List<GameObject> eatItemList;
    private List<GameObject> reviewerList;
    private ParticleSystem angryFX;
    private ParticleSystem eatFX;
    private ParticleSystem gainFX;
    public bool canCountAngry = false; //是否开始计数
    private float angryTimer = 0;
    /// <summary>
    /// This default is replaced in Awake by config entry "5" of "numericValues".
    /// </summary>
    private float angryDuration = 8f;
    /// <summary>
    /// Handle to the happy-effect coroutine, stopped when a WaitFood entry does not roll a
    /// reviewer.
    /// </summary>
    private Coroutine delayPlayHappyFX;
    private ParticleSystem reviewerFX;
    /// <summary>
    /// Sprite name of the dish this customer orders.
    /// </summary>
    public string needItemSprite { get; private set; }
    /// <summary>
    /// Waiters heading to this customer.
    /// </summary>
    public int curWaiterCount;
    private void Awake()
    {
        moneyPoint = transform.Find("moneyPoint");
        fxPoint = transform.Find("gainFXPoint");
        nav = transform.GetComponent<NavMeshAgent>();
        anim = transform.Find("animRoot/man26_1").GetComponent<Animator>();
        countGO = transform.Find("Count").gameObject;
        imgCount = countGO.transform.Find("Mask/img").GetComponent<Image>();
        btnDiamond = transform.Find("DiamondCount/btn").GetComponent<Button>();
        reviewerFX = transform.Find("reivewerFX").GetComponent<ParticleSystem>();
        gainFX = fxPoint.GetComponentInChildren<ParticleSystem>(true);
        btnDiamond.onClick.AddListener(OnCollectGain);

        stopDis = nav.stoppingDistance;
        reviewerPercent = int.Parse(Utils.GetConfig("customer")["review"]);
        eatFXPercent = int.Parse(Utils.GetConfig("customer")["happy"]);

        // The diamond button starts hidden at scale zero, and Update shows it after payment.
        btnDiamond.transform.localScale = Vector3.zero;

        eatTimer = 0;

        // Config values are parsed with int.Parse, so a missing or non-numeric entry throws here
        // during Awake.
        angryDuration = int.Parse(Utils.GetConfig("numericValues")["5"]);
        needItemSprite = Utils.GetConfig("customer")["needItem"];

        InitList();
    }

    private void OnCollectGain()
    {
       
        CollectDiamond();
        // Clears the tap handler so a second tap cannot collect the same diamond again.
        GetComponent<TriggerProxy>().clickAction = null;
        // MoveOut resets the path, which leads straight to None and recycling through ArriveNav.
        SwitchState(CustomerState.MoveOut);
    }

    /// <summary>
    /// 收集钻石按钮
    /// </summary>
    public void CollectDiamond()
    {
        AudioMgr.PlayAudio("getCrystals");

        // The effect is re-parented and its local transform reset, so it plays at fxPoint whatever
        // moved it before.
        gainFX.transform.SetParent(fxPoint);
        gainFX.transform.localPosition = Vector3.zero;
        gainFX.transform.localRotation = Quaternion.identity;
        gainFX.transform.localScale = Vector3.one;
        gainFX.gameObject.SetActive(true);
        // On Metal the effect is only activated here and Play is not called.
        if (SystemInfo.graphicsDeviceType != UnityEngine.Rendering.GraphicsDeviceType.Metal)
        {
            gainFX.Play();
        }

        int diamondNum = 0;
        // Reads eatTarget, so SetEatTarget must have run before collection. Each entry is an
        // amount at [0] and a currency type at [1], and only Diamond entries are summed.
        List<int[]> eatArr = ZS.ResourceMgr.Instance().GetResFromList(eatTarget.eatRes);
        foreach(var v in eatArr)
        {
            // Example: the entries {5, Diamond}, {3, other} and {2, Diamond} give diamondNum 7.
            if(v[1] == (int)CurrencyType.Diamond)
            {
                diamondNum += v[0];
            }
        }

        btnDiamond.transform.localScale = Vector3.zero;
        // The summed total is sent even when it is 0.
        Facade.SendNotification(MsgDefine.CUSTOMER_COLLECT_DIAMOND, diamondNum);
    }

    private void InitList()
    {
        // Each list is built only once, so a pooled customer reuses the objects it found on its
        // first Awake.
        if(eatItemList == null)
        {
            eatItemList = new List<GameObject>();
            for(var i=0;i< transform.Find("eatItemOnCats").childCount; ++i)
            {
                eatItemList.Add(transform.Find("eatItemOnCats").GetChild(i).gameObject);
            }
        }

        GameObject angryGO = transform.Find("animRoot/man26_1/MixamoArmature/Hips/man26_1").gameObject;
        GameObject gemGO = transform.Find("DiamondCount/DiamondGem").gameObject;
        if (reviewerList == null)
        {
            reviewerList = new List<GameObject>();

            // These two objects are switched on and off together by EnableReviewer.
            reviewerList.Add(angryGO);
            reviewerList.Add(gemGO);

        }
    }

    public void Recycle()
    {
        // Hands the customer back to the CustomerProxy pool. SwitchState(None) calls this after
        // sending CUSTOMER_REMOVE.
        ObjectPool.Instance<CustomerProxy>().Recycle(this);
    }

    private void Update()
    {
        if(state == CustomerState.MoveToSeat)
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
                    // Distance is measured to navTarget itself, even though MoveToSeat sets the
                    // destination 3 units above it. Arrival switches to Idle, which teleports to
                    // spawnPos[1].
                    if (Vector3.Distance(transform.position, navTarget.position) < stopDis)
                    {
                        nav.isStopped = true;
                        anim.SetFloat("forward", 0f);
                        anim.SetFloat("turn", 0);
                        SwitchState(CustomerState.Idle);
                    }
                    else
                    {
                        anim.SetFloat("forward", 0.5f);
                        anim.SetFloat("turn", 0f);
                    }
                }
            }
        }
        else if(state == CustomerState.Eat)
        {
            // Timers tick only while their flags are set. Entering Eat resets eatTimer, but
            // angryTimer is never reset here.
            if (canCount)
            {
                eatTimer += Time.deltaTime;
            }

            if (canCountAngry)
            {
                angryTimer += Time.deltaTime;
            }

            // Done eating: pay, then wait for the diamond to be collected (its button or a tap on
            // the customer).
            if (canCount && eatTimer >= eatDuration)
            {
                // Cleared first, so this branch runs once per Eat entry even though state stays
                // Eat until the switch below.
                canCount = false;
                PayMoney();
                btnDiamond.transform.localScale = Vector3.one;
                // A tap on the customer now does the same as the diamond button.
                GetComponent<TriggerProxy>().clickAction = OnCollectGain;
                // When the agent has no path, MoveToMid at once goes on to WaitGetGain through
                // ArriveNav.
                SwitchState(CustomerState.MoveToMid);
            }

        }
    }

    public void StartMove()
    {
        SwitchState(CustomerState.MoveToSeat);
        // A pooled customer was left stopped where it last arrived.
        nav.isStopped = false;
    }

    private void EnableReviewer(bool enable)
    {
        reviewerFX.gameObject.SetActive(enable);
        if(enable == false)
        {
            // Disabling also stops the effect. Enabling only activates it, and playback depends on
            // the effect's own settings.
            reviewerFX.Stop();
        }

        if (reviewerList != null)
        {
            for (var i = 0; i < reviewerList.Count; ++i)
            {
                reviewerList[i].SetActive(enable);
            }
        }
    }

    private bool CheckReviewer()
    {
        // Random.Range with ints excludes the upper bound and gives 0 to 99. With reviewerPercent
        // 15, the values 0 to 14 hit, which is 15 in 100.
        bool _isReviewer = UnityEngine.Random.Range(0, 100) < reviewerPercent;

        if (_isReviewer)
        {
            // The effect is reset only while the customer is active. EnableReviewer below switches
            // it on in either case.
            if (gameObject.activeSelf)
            {
                reviewerFX.Stop();
                reviewerFX.transform.localPosition = Vector3.zero;
                reviewerFX.transform.localRotation = Quaternion.identity;
                reviewerFX.transform.localScale = Vector3.one;
            }
        }
        else
        {
            reviewerFX.Stop();
            reviewerFX.gameObject.SetActive(false);
        }

        EnableReviewer(_isReviewer);

        isReviewer = _isReviewer;

        return _isReviewer;
    }

    public void SwitchState(CustomerState _state)
    {
        switch (_state)
        {
            case CustomerState.None:
                {
                    state = CustomerState.None;
                    // CustomerMgr frees this customer's place.
                    Facade.SendNotification(MsgDefine.CUSTOMER_REMOVE, this);
                    // None is excluded from the ArriveNav check at the end, so nothing runs on a
                    // recycled customer after this call.
                    Recycle();
                }
                break;
            case CustomerState.Idle:
                {
                    state = CustomerState.Idle;

                    // Reset, disable, enable: this clears any path, so the check at the end of
                    // SwitchState calls ArriveNav, which stops the agent and does nothing more for
                    // Idle.
                    nav.ResetPath();
                    nav.enabled = false;
                    nav.enabled = true;
                    // Idle places the customer at spawnPos[1], not where the agent stopped.
                    transform.position = FarmSceneMgr.Instance().spawnPos[1].position;
                    transform.rotation = FarmSceneMgr.Instance().spawnPos[1].rotation;

                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);
                }
                break;
            case CustomerState.MoveToSeat:
                {
                    state = CustomerState.MoveToSeat;

                    if(seatIndex < 0)
                    {
                        // IndexOf gives -1 when navTarget is not in the list, and the lookup is
                        // then retried on the next MoveToSeat.
                        seatIndex = Utils.SeatPointList.IndexOf(navTarget);
                    }
                    
                    nav.enabled = true;
                    // The destination is raised 3 units. Update measures arrival against navTarget
                    // itself.
                    nav.SetDestination(navTarget.position+ new Vector3(0,3,0));
                }
                break;
            case CustomerState.WaitFood:
                {
                    state = CustomerState.WaitFood;

                    // After this reset the agent has no path, so ArriveNav's WaitFood branch runs
                    // in the same call and starts the angry counter.
                    nav.ResetPath();
                    nav.enabled = false;
                    nav.enabled = true;
                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);

                    // The reviewer roll runs on every entry to WaitFood. Each hit makes this customer
                    // the reviewer and raises the score once.
                    if (CheckReviewer())
                    {
                        CustomerMgr.Instance.SetHaveReviewer(true, this);
                        ScoreMgr.Instance.Score++;
                    }
                    else
                    {
                        //消除reviewer动画特效
                        reviewerFX.Stop();

                        if (delayPlayHappyFX != null)
                        {
                            StopCoroutine(delayPlayHappyFX);
                        }
                        transform.Find("reivewerFX").gameObject.SetActive(false);
                    }

                    // The body's facing follows the door: turned 90 degrees while the door is
                    // open, straight while it is shut. The door is then closed.
                    switch (transform.root.GetComponentInChildren<DoorProxy>().isOpen)
                    {
                        case true:
                            {
                                gameObject.transform.Find("animRoot").GetChild(0).localRotation = Quaternion.Euler(0, 90, 0);
                            }
                            break;
                        case false:
                            {
                                gameObject.transform.Find("animRoot").GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
                            }
                            break;
                    }

                    transform.root.GetComponentInChildren<DoorProxy>().EnableDoor(false);

                }
                break;
            case CustomerState.MoveOut:
                {
                    state = CustomerState.MoveOut;
                    // Needs a resolved seatIndex. It indexes SeatPointList directly and marks that
                    // seat free before the customer is moved away.
                    Utils.SeatPointList[seatIndex].GetComponent<SeatView>().SetHasGuest(false);
                    nav.ResetPath();
                    nav.enabled = false;
                    nav.enabled = true;
                    // MoveOut teleports to spawnPos[1]. With no path left, ArriveNav switches to
                    // None, so the customer is recycled within this call.
                    transform.position = FarmSceneMgr.Instance().spawnPos[1].position;
                    transform.rotation = FarmSceneMgr.Instance().spawnPos[1].rotation;

                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);
                }
                break;
            case CustomerState.Eat:
                {
                    state = CustomerState.Eat;
                    // Only eatTimer is reset, and Eat leaves the nav path as it is. ArriveNav runs
                    // only when the agent already has no path.
                    eatTimer = 0;
                    canCount = true;
                }
                break;
            case CustomerState.MoveToMid:
                {
                    state = CustomerState.MoveToMid;
                }
                break;
            case CustomerState.WaitGetGain:
                {
                    state = CustomerState.WaitGetGain;
                    transform.localRotation = Quaternion.Euler(0, 180, 0);
                    // Seat points from index 20 up use spawnPos[0], and lower ones use
                    // spawnPos[1]. For example, seat 23 goes to spawnPos[0] and seat 5 to
                    // spawnPos[1].
                    transform.position = seatIndex >= 20 ? FarmSceneMgr.Instance().spawnPos[0].position : FarmSceneMgr.Instance().spawnPos[1].position;

                    nav.ResetPath();
                    nav.enabled = false;
                    nav.enabled = true;
                    anim.SetFloat("forward", 0);
                    anim.SetFloat("turn", 0);
                }
                break;
            default:
                break;
        }

        // A state that sets no destination has arrived at once.
        if (state == _state && state != CustomerState.None && !nav.hasPath)
        {
            // ArriveNav can switch state itself. Because of the state == _state check, an outer
            // SwitchState whose state was changed by a nested call does not run ArriveNav a second
            // time.
            ArriveNav();
        }
    }

    private IEnumerator DelayPlayHappyFX()
    {
        // Waits a random 0.4 to 2.8 seconds first.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f, 2.8f));
        var nextChild = this.transform.Find("eatItemOnCats");
        if (nextChild != null)
        {
            foreach (var v in nextChild.GetComponentsInChildren<ParticleSystem>())
            {
                v.gameObject.SetActive(true);
                v.Play();
            }
        }
        yield return new WaitForSeconds(0.68f);
        // After 0.68 seconds, angryTimer is tweened linearly to 20 over 0.15 seconds, and the
        // particle objects are hidden again when the tween ends.
        DOTween.To(value => angryTimer = value, angryTimer, 20, 0.15f).SetEase(Ease.Linear).OnComplete(() => {
            if (nextChild != null)
            {
                foreach (var v in nextChild.GetComponentsInChildren<ParticleSystem>())
                {
                    v.gameObject.SetActive(false);
                }
            }
        });
    }

    private void PayMoney()
    {
        //金币粒子
        foreach (var v in moneyPoint.GetComponentsInChildren<ParticleSystem>())
        {
            v.gameObject.SetActive(true);
        }
      
        // The reward comes from config entry "1" of "numericValues". It is added to Gold and the
        // same amount goes to the fly-coin message at moneyPoint's screen position.
        int coin = int.Parse(Utils.GetConfig("numericValues")["1"]);
        CurrencyMgr.Instance.Gold += coin;
        MsgCenter.SendMsg("Show_Fly_Coin", Camera.main.WorldToScreenPoint(moneyPoint.position), coin);

    }

    /// <summary>
    /// The seat point this customer walks to; its seat index is looked up again.
    /// </summary>
    public void SetNavTarget(Transform target)
    {
        navTarget = target;
        seatIndex = -1;
    }

    public void SetEatTarget(ProductionProxy target)
    {
        eatTarget = target;
    }

    /// <summary>
    /// Stops the agent, then reacts according to the state it arrived in. None and Idle fall
    /// through with nothing done.
    /// </summary>
    private void ArriveNav()
    {
        nav.isStopped = true;
        anim.SetFloat("forward", 0);
        anim.SetFloat("turn", 0);

        switch (state)
        {
            case CustomerState.MoveToSeat:
                {
                    SwitchState(CustomerState.Idle);
                }
                break;
            case CustomerState.MoveOut:
                {
                    SwitchState(CustomerState.None);
                }
                break;
            case CustomerState.WaitFood:
                {
                    // For WaitFood, Eat and WaitGetGain the body takes on navTarget's local
                    // rotation, so navTarget must be set.
                    transform.localRotation = navTarget.localRotation;

                    anim.SetFloat("angry", 0);
                    canCountAngry = true;

                    // Passes the seat index resolved in MoveToSeat. It can still be -1 if
                    // navTarget was not found in SeatPointList.
                    FarmSceneMgr.Instance().OnPlayerArriveCus(seatIndex);
                }
                break;
            case CustomerState.Eat:
                {
                    transform.localRotation = navTarget.localRotation;
                    anim.SetFloat("work", 1);

                    FarmSceneMgr.Instance().OnShopAssistantStartWork();
                }
                break;
            case CustomerState.MoveToMid:
                {
                    SwitchState(CustomerState.WaitGetGain);
                }
                break;
            case CustomerState.WaitGetGain:
                {
                    transform.localRotation = navTarget.localRotation;
                    anim.SetFloat("happy", 1);
                }
                break;
        }
       
    }

    public Transform GetTargetNavPoint()
    {
        return navTarget;
    }

    public void SetService()
    {
        isServicing = true;
    }

    public Transform GetFoodPoint()
    {
        // Searched on each call. The result is null if there is no foodPoint child.
        return transform.Find("foodPoint");
    }

    private void EnableEatItem(bool enable)
    {
        if (eatItemList != null)
        {
            for (var i = 0; i < eatItemList.Count; ++i)
            {
                eatItemList[i].SetActive(enable);
            }
        }
        // Changing the eat items also stops the angry timer, whether the items are shown or
        // hidden.
        canCountAngry = false;
    }
}
