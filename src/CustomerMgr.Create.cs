using UnityEngine;

/// <summary>
/// 顾客管理: spawning.
/// </summary>
public partial class CustomerMgr
{
	/// <summary>
	/// 创建顾客: a pooled customer comes in at the door and walks to a free seat. With every seat
	/// taken nobody comes, and the next interval tries again.
	/// </summary>
	void CreateCustomer()
	{
		for (int i = 0; i < Utils.SeatPointList.Count; i++)
		{
			SeatView seat = Utils.SeatPointList[i].GetComponent<SeatView>();
			if (!seat.hasGuest)
			{
				Transform door = FarmSceneMgr.Instance().spawnPos[1];
				CustomerProxy proxy = ObjectPool.Instance<CustomerProxy>().Get(FarmSceneMgr.Instance().transform);
				proxy.transform.position = door.position;
				proxy.transform.rotation = door.rotation;
				seat.SetHasGuest(true);
				proxy.SetNavTarget(seat.transform);
				proxy.StartMove();
				customerList.Add(proxy);
				createCount++;
				return;
			}
		}
	}
}
