using UnityEngine;
using UnityEngine.AI;

public class WaiterProxy : MonoBehaviour
{
	public int curCapacity { get; private set; }

	private void Awake()
	{
		this.state = WorkerState.IDLE;
		this.anim = base.GetComponentInChildren<Animator>();
	}

	public void Recycle()
	{
		this.nav.enabled = false;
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
	/// when it is within 0.1 of the point.
	/// </summary>
	private void Update()
	{
		base.transform.position = this.navTarget.transform.position + Vector3.up * 0.25f;
		if (this.state == WorkerState.MOVEING)
		{
			float num = Vector3.Distance(base.transform.position, MainModel.Instance.deliverySetPoint.position);
			AudioManager.Instance.WaiterMoveEffect(num);
			this.navTarget.localRotation = base.transform.localRotation;
			if (this.targetCustomer != null)
			{
				if (num <= 5f && this.targetCustomer.curWaiterCount >= 5)
				{
					this.state = WorkerState.WAITING;
					this.navTarget.localRotation = Quaternion.Euler(0f, 45f, 0f);
					return;
				}
				if (num < 0.1f)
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
