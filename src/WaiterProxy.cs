using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class WaiterProxy : MonoBehaviour
{
	public int curCapacity { get; private set; }

	private void Awake()
	{
		this.state = WorkerState.IDLE;
		this.anim = base.GetComponentInChildren<Animator>();
		this.nav = base.GetComponent<NavMeshAgent>();
		this.flyPoint = base.transform.Find("flyPoint");
	}

	public void Recycle()
	{
		this.nav.enabled = false;
		if (this.targetCustomer != null)
		{
			this.targetCustomer.curWaiterCount--;
			this.targetCustomer = null;
		}
		ServingManagers.current.UploadData(this);
		ObjectPool.Instance<WaiterProxy>().Recycle(this);
	}

	public void ResetData()
	{
		this.nav.enabled = false;
		this.RefreshData();
	}

	public void RefreshData()
	{
		base.transform.localPosition = MainModel.Instance.waitTruckPoint.localPosition;
		base.transform.localRotation = MainModel.Instance.waitTruckPoint.localRotation;
		this.speedUpTrail.SetActive(false);
		// The animator speed is 2 / 1.75, about 1.14.
		this.anim.SetFloat("MoveSpeed", DEFAULT_SPEED / 1.75f);
		this.state = WorkerState.IDLE;
		this.curCapacity = 0;
	}

	/// <summary>
	/// Keeps the body 0.25 above navTarget each frame. While moving, it goes into WAITING either
	/// when it is within 5 of the set point with at least 5 waiters already at the customer, or
	/// when it is within 0.1 of the point. A restaurant waiter has no navTarget: its WaiterAgent
	/// walks it, and it serves the next seated customer.
	/// </summary>
	private void Update()
	{
		if (this.navTarget == null)
		{
			if (this.IsWaitCustomerWaiter() && !this.IsCoroutine && CustomerMgr.Instance.GetCustomer() != null)
			{
				base.StartCoroutine(this.Serve(CustomerMgr.Instance.GetCustomer()));
			}
			return;
		}
		base.transform.position = this.navTarget.transform.position + Vector3.up * 0.25f;
		if (this.state == WorkerState.MOVEING)
		{
			float distance = Vector3.Distance(base.transform.position, MainModel.Instance.deliverySetPoint.position);
			AudioManager.Instance.WaiterMoveEffect(distance);
			this.navTarget.localRotation = base.transform.localRotation;
			if (this.targetCustomer != null)
			{
				if (distance <= 5f && this.targetCustomer.curWaiterCount >= 5)
				{
					this.state = WorkerState.WAITING;
					this.navTarget.localRotation = Quaternion.Euler(0f, 45f, 0f);
					return;
				}
				if (distance < 0.1f)
				{
					this.state = WorkerState.WAITING;
					this.navTarget.localRotation = Quaternion.Euler(0f, 45f, 0f);
					return;
				}
			}
		}
	}

	public void StartMove()
	{
		this.nav.enabled = true;
	}

	public void SwitchState(WorkerState _state)
	{
		this.state = _state;
	}

	public void ArriveNav()
	{
		this.nav.enabled = false;
		this.state = WorkerState.IDLE;
	}

	/// <summary>
	/// Returns a negative value if curCapacity goes above maxCapacity, since AddCapacity has no
	/// bounds check.
	/// </summary>
	public int CheckSpace()
	{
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
	}

	/// <summary>
	/// Makes this a waiter of the point target, heading for customer (may be null) with its body on
	/// navTarget; speed scales its nav speed.
	/// </summary>
	public WaiterProxy Setup(WaypointContent target, float speed, CustomerProxy customer, Transform navTarget, WaiterAgent agent)
	{
		this.Target = target;
		this.maxCapacity = 1;
		this.nav.speed *= speed;
		this.targetCustomer = customer;
		if (customer != null)
		{
			customer.curWaiterCount++;
		}
		this.navTarget = navTarget;
		this.agent = agent;
		agent.proxy = this;
		return this;
	}

	/// <summary>
	/// Restaurant waiter: its service point, or null.
	/// </summary>
	public WaypointContent Target { get; private set; }

	/// <summary>
	/// True while a serving run is under way.
	/// </summary>
	public bool IsCoroutine { get; private set; }

	/// <summary>
	/// Restaurant waiter: drops what it was doing and walks back to its service point.
	/// </summary>
	public void InitData()
	{
		this.state = WorkerState.IDLE;
		this.curCapacity = 0;
		this.anim.SetBool("Fight", false);
		if (this.Target != null)
		{
			this.agent.MoveTo(this.Target.waitPos);
		}
	}

	/// <summary>
	/// Restaurant waiter: takes the customer's order, waits at the belt for cooked goods (flown to
	/// it), carries them to the customer's seat and serves the dish from its tray, then goes back.
	/// </summary>
	private IEnumerator Serve(CustomerProxy customer)
	{
		this.IsCoroutine = true;
		this.targetCustomer = customer;
		customer.curWaiterCount++;
		customer.SetService();
		customer.SwitchState(CustomerState.WaitFood);
		this.goodsImage = customer.needItemSprite;
		GameMgr.Instance.factoryInfo.AddWait(true, null, this);
		while (this.curCapacity <= 0)
		{
			GameMgr.Instance.factoryInfo.CheckCookedWait();
			yield return null;
		}
		ItemFlyProxy itemFly = Object.FindObjectOfType<ItemFlyProxy>();
		itemFly.FlyTo(MeatMgr.Instance.beginPos, this, 1);
		this.state = WorkerState.MOVEING;
		this.agent.MoveTo(customer.GetTargetNavPoint().position);
		yield return new WaitWhile(() => this.state == WorkerState.MOVEING);
		itemFly.FlyToTable(this.flyPoint.position, customer.GetFoodPoint(), customer);
		this.AddCapacity(false);
		customer.SetEatTarget(base.GetComponentInChildren<ProductionProxy>(true));
		customer.SwitchState(CustomerState.Eat);
		customer.curWaiterCount--;
		this.targetCustomer = null;
		this.IsCoroutine = false;
		this.InitData();
	}

	public void Destory()
	{
		Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Restaurant waiter: drops its load and fights the robber.
	/// </summary>
	public void RobberFight()
	{
		this.state = WorkerState.IDLE;
		this.curCapacity = 0;
		this.anim.SetBool("Fight", true);
	}

	/// <summary>
	/// Idle, with no customer to serve.
	/// </summary>
	public bool IsWaitCustomerWaiter()
	{
		return this.state == WorkerState.IDLE && this.targetCustomer == null;
	}

	/// <summary>
	/// Restaurant waiter: takes cooked meat off the belt.
	/// </summary>
	public void SetTakeMeat()
	{
		this.anim.SetTrigger("TakeMeat");
	}

	/// <summary>
	/// Sprite name of the goods this waiter carries.
	/// </summary>
	public string goodsImage;

	private WaiterAgent agent;

	private const float DEFAULT_SPEED = 2f;

	private float stopDis;

	private NavMeshAgent nav;

	private Animator anim;

	private Transform navTarget;

	private Transform flyPoint;

	private int maxCapacity;

	private GameObject speedUpTrail;

	public WorkerState state;

	private CustomerProxy targetCustomer;
}
