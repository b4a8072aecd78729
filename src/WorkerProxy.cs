/*
 * Drives a truck's delivery worker and also a restaurant cook. For delivery, Create binds a truck
 * and RefreshData places the worker at that truck's start point. SwitchState then lifts the worker
 * (UP) or lowers it (DOWN); once that tween ends, Update switches to MOVEING, which flies a 60 s
 * linear path back to the start point. StartMove, on arrival, sets SET when the worker is loaded,
 * which hops it to the end point and calls SubmitFinish, or IDLE when it is empty. Hands from
 * upgrades live in ServingManagers.current.waiterHandMap, which all workers share. Setup,
 * SetTarget and InitData drive the cook role through WorkerAgent.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class WorkerProxy : MonoBehaviour
{
	/// <summary>
	/// Items carried; CheckSpace compares it with maxCapacity, and RefreshHand shows its hand only
	/// at exactly 1.
	/// </summary>
	public int curCapacity { get; private set; }

	private void Awake()
	{
		this.state = WorkerState.IDLE;
		this.anim = base.GetComponentInChildren<Animator>();
	}

	public void Recycle()
	{
		if (this.targetTruck != null)
		{
			this.targetTruck.RemoveWait(this);
			this.targetTruck = null;
		}
		ServingManagers.current.UploadData(this);
		// The state reset and the DOKill calls follow pooling; DOKill(false) does not complete
		// tweens, so no OnComplete moves the pooled object later.
		ObjectPool.Instance<WorkerProxy>().Recycle(this);
		this.state = WorkerState.IDLE;
		base.transform.DOKill(false);
		base.transform.Find("[MESH]").DOKill(false);
		// Only the first matching queue entry is removed.
		for (int i = 0; i < ServingManagers.current.workerQueue.Count; i++)
		{
			if (ServingManagers.current.workerQueue[i] == this)
			{
				ServingManagers.current.workerQueue.RemoveAt(i);
				return;
			}
		}
	}

	private void ResetData()
	{
		this.SwitchState(WorkerState.MOVEING);
		// SubmitFinish runs before re-placing, so the worker is already in the truck's wait list
		// when RefreshData moves it.
		if (this.targetTruck != null)
		{
			this.SubmitFinish();
		}
		this.RefreshData();
	}

	public void RefreshData()
	{
		// Start and end points are kept per truck, at the truck's index.
		base.transform.localPosition = MainModel.Instance.waiterStartPointList[this.targetTruck.truckIndex].localPosition;
		base.transform.localRotation = MainModel.Instance.waiterStartPointList[this.targetTruck.truckIndex].localRotation;
		this.speedUpTrail.SetActive(false);
		this.anim.SetFloat("MoveSpeed", 1.5f);
		// With a state other than UP or DOWN, this starts the 0.2 s step to the start point; by
		// the time StartMove runs, curCapacity is already 0, so the worker becomes IDLE.
		this.SwitchState(WorkerState.MOVEING);
		this.curCapacity = 0;
	}

	/// <summary>
	/// Delivery worker for that truck: it starts empty at the truck's start point.
	/// </summary>
	public void Create(TruckInfo truck)
	{
		this.targetTruck = truck;
		this.speedUpTrail = base.transform.Find("speedUpTrail").gameObject;
		this.flyPoint = base.transform.Find("flyPoint");
		// int.Parse throws if the configured value is not an integer.
		this.maxCapacity = int.Parse(Utils.GetConfig("truck")["workerCapacity"]);
		this.CheckHand();
		this.RefreshHand();
		// Runs last, because RefreshData needs targetTruck and speedUpTrail, which are set above.
		this.RefreshData();
	}

	/// <summary>
	/// A move ends at the start point: with a load the worker sets down at its end point, empty it
	/// waits there to be loaded.
	/// </summary>
	public void StartMove()
	{
		if (this.curCapacity > 0)
		{
			this.SwitchState(WorkerState.SET);
			return;
		}
		this.CheckHand();
		this.SwitchState(WorkerState.IDLE);
	}

	/// <summary>
	/// Delivery worker: once lifted (UP) or lowered (DOWN), it flies its path.
	/// </summary>
	private void Update()
	{
		// DOTween.IsTweening(transform) checks every tween on the transform, so the switch waits
		// until the height tween has finished.
		if ((this.state == WorkerState.UP || this.state == WorkerState.DOWN) && !DOTween.IsTweening(base.transform))
		{
			this.SwitchState(WorkerState.MOVEING);
		}
	}

	public void SwitchState(WorkerState _state)
	{
		if (_state == WorkerState.UP)
		{
			if (this.state != WorkerState.UP)
			{
				// For example, 5 queued workers give ceil(2.5) × 0.25 = 0.75, so the worker rises
				// to y 13.25 in 0.375 s; an empty queue gives y 12.5 in the 0.1 s minimum.
				float num = Mathf.CeilToInt(ServingManagers.current.workerQueue.Count / 2f) * 0.25f;
				base.transform.DOLocalMove(new Vector3(0f, 12.5f + num, 0f), Mathf.Max(0.1f, num / 2f), false).SetEase(Ease.Linear);
				this.moveSpeed = 5f;
				this.speedUpTrail.SetActive(true);
			}
		}
		else if (_state == WorkerState.DOWN)
		{
			if (this.state != WorkerState.DOWN)
			{
				float num2 = Mathf.CeilToInt(ServingManagers.current.workerQueue.Count / 2f) * 0.25f;
				base.transform.DOLocalMove(new Vector3(0f, 9f + num2, 0f), Mathf.Max(0.1f, num2 / 2f), false).SetEase(Ease.Linear);
				this.moveSpeed = 5f;
				this.speedUpTrail.SetActive(true);
			}
		}
		else if (_state != WorkerState.SET)
		{
			// Each branch reads the old state, which is why the assignment at the end must stay
			// last.
			if (_state == WorkerState.MOVEING)
			{
				if (this.state == WorkerState.DOWN)
				{
					// With num3 at 0 the offsets vanish, so this path runs forward along z from
					// 1.5 to 92 and then to the start point.
					float num3 = 0f;
					base.transform.DOPath(new Vector3[]
					{
						new Vector3(0f, 9f + num3, 1.5f + num3 * 2f),
						new Vector3(0f, 10f + num3, 8f + num3),
						new Vector3(0f, 10f + num3, 15f),
						new Vector3(0f, 11f + num3, 20f + num3),
						new Vector3(0f, 11.5f + num3, 25f + num3 * 2f),
						new Vector3(0f, 15f, 37f),
						new Vector3(0f, 12.5f + num3, 34f + num3 * 4f),
						new Vector3(0f, 12.5f + num3, 43f + num3 * 5f),
						new Vector3(0f, 12.5f + num3, 52f + num3 * 5f),
						new Vector3(0f, 12.5f + num3, 61f + num3 * 5f),
						new Vector3(0f, 12.5f + num3, 75f + num3 * 6f),
						new Vector3(0f, 12.5f + num3, 92f + num3 * 8f),
						MainModel.Instance.waiterStartPointList[this.targetTruck.truckIndex].localPosition
					}, 60f, PathType.Linear, PathMode.Ignore, 10, null).SetEase(Ease.Linear).OnComplete(this.StartMove);
				}
				else if (this.state == WorkerState.UP)
				{
					// Reverses the DOWN path from z 92 down to 1.5, raised by the queue offset,
					// and ends at the start point.
					float num4 = Mathf.CeilToInt(ServingManagers.current.workerQueue.Count / 2f) * 0.25f;
					base.transform.DOPath(new Vector3[]
					{
						new Vector3(0f, 12.5f + num4, 92f + num4 * 5f),
						new Vector3(0f, 12.5f + num4, 75f + num4 * 6f),
						new Vector3(0f, 12.5f + num4, 61f + num4 * 5f),
						new Vector3(0f, 12.5f + num4, 52f + num4 * 5f),
						new Vector3(0f, 12.5f + num4, 43f + num4 * 5f),
						new Vector3(0f, 12.5f + num4, 34f + num4 * 4f),
						new Vector3(0f, 15f, 37f),
						new Vector3(0f, 11.5f + num4, 25f + num4 * 2f),
						new Vector3(0f, 11f + num4, 20f + num4),
						new Vector3(0f, 10f + num4, 15f),
						new Vector3(0f, 10f + num4, 8f + num4),
						new Vector3(0f, 9f + num4, 1.5f + num4 * 2f),
						MainModel.Instance.waiterStartPointList[this.targetTruck.truckIndex].localPosition
					}, 60f, PathType.Linear, PathMode.Ignore, 10, null).SetEase(Ease.Linear).OnComplete(this.StartMove);
				}
				else
				{
					// From any other state the worker turns to 120° and steps to the start point
					// in 0.2 s.
					base.transform.DOLocalRotate(new Vector3(0f, 120f, 0f), 0.2f, RotateMode.Fast).SetEase(Ease.Linear);
					base.transform.DOLocalMove(MainModel.Instance.waiterStartPointList[this.targetTruck.truckIndex].localPosition, 0.2f, false).SetEase(Ease.Linear).OnComplete(this.StartMove);
				}
				this.moveSpeed = 5f;
				this.speedUpTrail.SetActive(true);
			}
		}
		else if (this.state != WorkerState.SET)
		{
			Transform mesh = base.transform.Find("[MESH]");
			// After the hop, the worker snaps to the end point and submits. The hop ends after the
			// last line has set SET, so SubmitFinish leaves the state at FINISH.
			mesh.DOLocalMove(new Vector3(0f, 3f, 0f), 0.05f, false).SetEase(Ease.OutQuart).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
			{
				base.transform.localPosition = MainModel.Instance.waiterEndPointList[this.targetTruck.truckIndex].localPosition;
				base.transform.localRotation = MainModel.Instance.waiterEndPointList[this.targetTruck.truckIndex].localRotation;
				this.anim.SetFloat("MoveSpeed", 0f);
				this.SubmitFinish();
			});
			mesh.DOLocalRotate(Vector3.zero, 0.2f, RotateMode.Fast);
			this.anim.SetFloat("MoveSpeed", 1.5f);
		}
		this.state = _state;
	}

	private void CheckHand()
	{
		// Upgrade 3004 gates a hand for upgrade id 8243; the map is shared, so one hand is made
		// per id and bound to the first worker that creates it.
		if (UpgradeMgr.Instance.GetLevel(3004) > 0)
		{
			int num = 8243;
			CaptainInfo captainInfo;
			if (!ServingManagers.current.waiterHandMap.TryGetValue(num, out captainInfo))
			{
				int num2 = UpgradeMgr.Instance.GetLevel(num) - 1;
				// For example, a level of 0 gives -1, so no hand is made until the level is at
				// least 1 and within selectWaiterHand.
				if (num2 >= 0 && num2 < MainModel.Instance.selectWaiterHand.Length)
				{
					GameObject gameObject = PoolMgr.Instance.GetPrefab("Middle/DianYuanHand");
					gameObject = UnityEngine.Object.Instantiate<GameObject>(gameObject, ServingManagers.current.waiterHandRoot);
					gameObject.transform.localPosition = new Vector3(0f, 0.255f, 0f);
					gameObject.GetComponent<CaptainProxy>().SetData(this);
					CaptainInfo captainInfo2 = new CaptainInfo();
					captainInfo2.upgradeID = num;
					captainInfo2.captain = gameObject.GetComponent<CaptainProxy>();
					ServingManagers.current.waiterHandMap.Add(num, captainInfo2);
					return;
				}
			}
			else if (!captainInfo.captain.gameObject.activeSelf)
			{
				captainInfo.captain.gameObject.SetActive(true);
			}
		}
		else
		{
			CaptainInfo captainInfo3;
			if (ServingManagers.current.waiterHandMap.TryGetValue(8243, out captainInfo3) && captainInfo3.captain.gameObject.activeSelf)
			{
				captainInfo3.captain.gameObject.SetActive(false);
			}
		}
	}

	public int CheckSpace()
	{
		// For example, maxCapacity 3 and curCapacity 1 leave space for 2.
		return this.maxCapacity - this.curCapacity;
	}

	public void AddCapacity(bool isAdd)
	{
		if (isAdd)
		{
			this.curCapacity++;
			return;
		}
		this.curCapacity--;
	}

	public Transform GetFlyPoint()
	{
		return this.flyPoint;
	}

	public void RefreshHand()
	{
		// Follows the same pattern as CheckHand, but for upgrade 3049 and hand 8247, which is
		// shown only while exactly one item is carried.
		if (this.curCapacity == 1 && UpgradeMgr.Instance.GetLevel(3049) > 0)
		{
			int num = 8247;
			CaptainInfo captainInfo;
			if (!ServingManagers.current.waiterHandMap.TryGetValue(num, out captainInfo))
			{
				int num2 = UpgradeMgr.Instance.GetLevel(num) - 1;
				if (num2 >= 0 && num2 < MainModel.Instance.selectWaiterHand.Length)
				{
					GameObject gameObject = PoolMgr.Instance.GetPrefab("Middle/DianYuanHand");
					gameObject = UnityEngine.Object.Instantiate<GameObject>(gameObject, ServingManagers.current.waiterHandRoot);
					gameObject.transform.localPosition = new Vector3(0f, 0.255f, 0f);
					gameObject.GetComponent<CaptainProxy>().SetData(this);
					CaptainInfo captainInfo2 = new CaptainInfo();
					captainInfo2.upgradeID = num;
					captainInfo2.captain = gameObject.GetComponent<CaptainProxy>();
					ServingManagers.current.waiterHandMap.Add(num, captainInfo2);
					return;
				}
			}
			else if (!captainInfo.captain.gameObject.activeSelf)
			{
				captainInfo.captain.gameObject.SetActive(true);
			}
		}
		else
		{
			CaptainInfo captainInfo3;
			if (ServingManagers.current.waiterHandMap.TryGetValue(8247, out captainInfo3) && captainInfo3.captain.gameObject.activeSelf)
			{
				captainInfo3.captain.gameObject.SetActive(false);
			}
		}
	}

	public void SubmitFinish()
	{
		// The truck's index is also the key into workerMap.
		ServingManagers.current.workerMap.Remove(this.targetTruck.truckIndex);
		// Every serving entrance is hidden each time a worker submits.
		for (int i = 0; i < MainModel.Instance.productionServingEntrance.Length; i++)
		{
			MainModel.Instance.productionServingEntrance[i].SetActive(false);
		}
		// The state becomes FINISH before the worker joins the truck's wait list.
		this.state = WorkerState.FINISH;
		this.targetTruck.AddWait(this);
	}

	/// <summary>
	/// Restaurant cook: its type follows its place in its world's row of cooks.
	/// </summary>
	public static int GetWorkerType(int index)
	{
		// For example, with WorkerMax 4, index 6 gives type 2.
		return index % DGame.Instance.Upgrade.WorkerMax;
	}

	/// <summary>
	/// Makes this a restaurant cook of that type working at pos; speed scales its animation.
	/// </summary>
	public WorkerProxy Setup(int workerType, Transform pos, float speed, WorkerAgent agent)
	{
		this.agent = agent;
		this.flyPoint = base.transform.Find("flyPoint");
		// Both positions of the work point are the same pos.position.
		this.Target = new WaypointContent(pos.position, pos.position);
		this.anim.SetInteger("WorkerType", workerType);
		this.anim.speed = speed;
		return this;
	}

	/// <summary>
	/// Restaurant cook: its work point, or null.
	/// </summary>
	public WaypointContent Target { get; private set; }

	/// <summary>
	/// The cook walks to its new work point; with none it stays where it is.
	/// </summary>
	public void SetTarget(WaypointContent target)
	{
		this.Target = target;
		if (target != null)
		{
			this.agent.MoveTo(target.stoolPos);
		}
	}

	/// <summary>
	/// Restaurant cook: drops what it was doing and walks back to its work point.
	/// </summary>
	public void InitData()
	{
		this.state = WorkerState.IDLE;
		this.curCapacity = 0;
		this.anim.SetBool("Fight", false);
		if (this.Target != null)
		{
			this.agent.MoveTo(this.Target.stoolPos);
		}
	}

	public void Destory()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Restaurant cook: drops its load and fights the robber.
	/// </summary>
	public void RobberFight()
	{
		this.state = WorkerState.IDLE;
		this.curCapacity = 0;
		this.anim.SetBool("Fight", true);
	}

	/// <summary>
	/// Restaurant cook: puts a piece of meat on the belt.
	/// </summary>
	public void SetPutMeat()
	{
		this.anim.SetTrigger("PutMeat");
	}

	/// <summary>
	/// Sprite name of the goods this worker carries.
	/// </summary>
	public string goodsImage;

	private WorkerAgent agent;

	public WorkerState state;

	private GameObject speedUpTrail;

	/// <summary>
	/// Set to 5 by each moving SwitchState branch; no movement here reads it.
	/// </summary>
	private float moveSpeed;

	private Animator anim;

	private int maxCapacity;

	private Transform flyPoint;

	private Transform moneyPoint;

	/// <summary>
	/// Its truckIndex selects the start and end points and the workerMap key.
	/// </summary>
	private TruckInfo targetTruck;
}
