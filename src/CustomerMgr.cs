using UnityEngine;
using System.Collections.Generic;
using LorraVia.Bundles.Internal;

public struct CustomerDuration
{
	public int maxCount;
	public float baseDuration;
	public float duration;
}

/// <summary>
/// 顾客管理
/// </summary>
public partial class CustomerMgr : Singleton<CustomerMgr>
{
	int maxCount = 10;
	public int createCount { get; private set; }
	float createTimer = 0f;
	float baseDuration = GlobeVar.CREATE_BASE_DURATION;
	float createDuration = GlobeVar.CREATE_BASE_DURATION;
	CustomerProxy reviewer;
	public bool haveReviewer { get; private set; }
	List<CustomerProxy> customerList;

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// A new game starts with no customers, at the base pace and limit.
		maxCount = 10;
		baseDuration = createDuration = GlobeVar.CREATE_BASE_DURATION;
		RefreshWorld(null);
		this.InitMsg();
		// Only map 1 uses tiered limits. The smallest tier whose maxCount is at least SumGoods
		// applies; beyond 8 the defaults remain (max 10, GlobeVar base duration).
		if (1 == GameMgr.Instance.AtWorld)
		{
			CustomerDuration[] lvduration = new CustomerDuration[3]{
				new CustomerDuration(){maxCount=6,baseDuration=6},
				new CustomerDuration(){maxCount=7,baseDuration=9},
				new CustomerDuration(){maxCount=8,baseDuration=12},
			};
			for (int i = 0; i < lvduration.Length; i++)
			{
				CustomerDuration cd = lvduration[i];
				if (GameMgr.Instance.factoryInfo.GetUnlockCount() <= cd.maxCount)
				{
					maxCount = cd.maxCount;
					baseDuration = cd.baseDuration;
					createDuration = cd.baseDuration;
					break;
				}
			}
		}
		this.customerList = new List<CustomerProxy>();
	}

	/// <summary>
	/// 清理
	/// </summary>
	public void Clear()
	{
		this.ClearMsg();
	}

	/// <summary>
	/// 逐帧刷新
	/// </summary>
	public void Update()
	{
		// Spawning pauses at the seat limit and resumes once RemoveCustomer lowers createCount.
		if (this.createCount < maxCount)
		{
			this.createTimer -= Time.deltaTime;
			if (this.createTimer <= 0)
			{
				// The timer starts at 0, so the first customer spawns on the first Update.
				createTimer = createDuration;
				CreateCustomer();
			}
		}
	}

	#region msg

	/// <summary>
	/// 初始化消息
	/// </summary>
	void InitMsg()
	{
		Facade.RegisterView(MsgDefine.CUSTOMER_COLLECT_DIAMOND, CollectDiamond);
		Facade.RegisterView(MsgDefine.CUSTOMER_REFRESH_DURATION, this.RefreshDuration);
		Facade.RegisterView(MsgDefine.CUSTOMER_REFRESH_WORLD, this.RefreshWorld);
		Facade.RegisterView(MsgDefine.CUSTOMER_REMOVE, this.RemoveCustomer);
		Facade.RegisterView(MsgDefine.CUSTOMER_UNLOCK_SEAT, this.UnlockSeat);
	}

	/// <summary>
	/// 清理消息
	/// </summary>
	void ClearMsg()
	{
		Facade.RemoveView(MsgDefine.CUSTOMER_COLLECT_DIAMOND, CollectDiamond);
		Facade.RemoveView(MsgDefine.CUSTOMER_REFRESH_DURATION, this.RefreshDuration);
		Facade.RemoveView(MsgDefine.CUSTOMER_REFRESH_WORLD, this.RefreshWorld);
		Facade.RemoveView(MsgDefine.CUSTOMER_REMOVE, this.RemoveCustomer);
		Facade.RemoveView(MsgDefine.CUSTOMER_UNLOCK_SEAT, this.UnlockSeat);
	}

	/// <summary>
	/// 收集钻石
	/// </summary>
	void CollectDiamond(object[] _objs)
	{
		CurrencyMgr.Instance.Diamond += (int)_objs[0];
	}

	/// <summary>
	/// 刷新速度
	/// </summary>
	void RefreshDuration(object[] _objs)
	{
		float per = (float)_objs[0];
		// A factor of 0 stops spawning in practice. Otherwise the interval is base/per, floored at
		// 1 second; for example, base 6 with per 2 gives 3, and per 10 gives 0.6, raised to 1.
		if (per == 0)
		{
			createDuration = float.MaxValue;
		}
		else
		{
			createDuration = baseDuration * (1f / per);
		}
		if (createDuration < 1)
		{
			createDuration = 1;
		}
	}

	/// <summary>
	/// 刷新世界
	/// </summary>
	void RefreshWorld(object[] _objs)
	{
		// Resets the count and fires a spawn on the next Update; customers already in the scene
		// are not counted.
		createTimer = 0;
		createCount = 0;
	}

	/// <summary>
	/// 移除顾客
	/// </summary>
	void RemoveCustomer(object[] _objs)
	{
		CustomerProxy proxy = _objs[0] as CustomerProxy;
		// The count is decremented without a floor, so duplicate remove messages can push it below
		// zero and allow extra spawns.
		createCount--;
		customerList.Remove(proxy);

		// The reviewer has left: listeners hear of it and the flag clears.
		if (reviewer == proxy)
		{
			Facade.SendNotification(MsgDefine.CUSTOMER_REVIEWER, false);
			SetHaveReviewer(false);
		}
	}

	/// <summary>
	/// 解锁座位
	/// </summary>
	void UnlockSeat(object[] _objs)
	{
		maxCount++;
	}

	#endregion

	/// <summary>
	/// 获取顾客
	/// </summary>
	public CustomerProxy GetCustomer()
	{
		for (int i = 0; i < customerList.Count; i++)
		{
			CustomerProxy proxy = customerList[i];
			if (proxy.state == CustomerState.Idle)
			{
				return proxy;
			}
		}
		return null;
	}

	/// <summary>
	/// 设置有审核者
	/// </summary>
	public void SetHaveReviewer(bool enable, CustomerProxy target = null)
	{
		this.haveReviewer = enable;

		// With a null target the stored reviewer is reused, and it may itself be null. A non-null
		// target replaces the stored one.
		if (target == null)
		{
			target = this.reviewer;
		}
		else
		{
			this.reviewer = target;
		}

		if (enable)
		{
			// When enabled, the reviewer moves to the front of the list, so GetCustomer serves it
			// first.
			customerList.Remove(target);
			customerList.Insert(0, target);
		}
	}
}
