/*
 * Keeps, per world, the MissionInfo list built from the RefMission table and three slots that
 * point by list index at the missions on show, saving the slots and the finish count in
 * PlayerPrefs per world. Init must run first: it creates the dictionary, builds the current
 * world's list and subscribes to messages. CheckAddMissionRate and CheckAddMissionCount advance
 * only slot missions, and their MISSION_ADD_RATE comes back here to reach the UI with a slot
 * number. A claimed mission's MISSION_CHANGE swaps in the next CanUse mission, and REFRESH_WORLD
 * reloads for the newly entered world.
 */
using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;

public class MissionMgr : Singleton<MissionMgr>
{
	/// <summary>
	/// Keyed by world number. A world's list is built once and reused, so its MissionInfo objects
	/// and counts persist when switching back.
	/// </summary>
	private Dictionary<int, List<MissionInfo>> infoDic;

	public const int PLACE_COUNT = 3;

	private const string MISSION_PLACE_1_INDEX = "MISSION_PLACE_1_INDEX";

	private int m_missionPlace1Index;

	private const string MISSION_PLACE_2_INDEX = "MISSION_PLACE_2_INDEX";

	private int m_missionPlace2Index;

	private const string MISSION_PLACE_3_INDEX = "MISSION_PLACE_3_INDEX";

	private int m_missionPlace3Index;

	private const string FINISH_COUNT = "FINISH_COUNT";

	private int m_finishCount;

	public Dictionary<int, List<MissionInfo>> InfoDic
	{
		get
		{
			return infoDic;
		}
	}

	public int MissionPlace1Index
	{
		get
		{
			return m_missionPlace1Index;
		}
		set
		{
			m_missionPlace1Index = value;
			PlayerPrefs.SetInt(GetKey(MISSION_PLACE_1_INDEX), value);
		}
	}

	public int MissionPlace2Index
	{
		get
		{
			return m_missionPlace2Index;
		}
		set
		{
			m_missionPlace2Index = value;
			PlayerPrefs.SetInt(GetKey(MISSION_PLACE_2_INDEX), value);
		}
	}

	public int MissionPlace3Index
	{
		get
		{
			return m_missionPlace3Index;
		}
		set
		{
			m_missionPlace3Index = value;
			PlayerPrefs.SetInt(GetKey(MISSION_PLACE_3_INDEX), value);
		}
	}

	public int FinishCount
	{
		get
		{
			return m_finishCount;
		}
		set
		{
			m_finishCount = value;
			PlayerPrefs.SetInt(GetKey(FINISH_COUNT), value);
		}
	}

	public void Init()
	{
		infoDic = new Dictionary<int, List<MissionInfo>>();
		InitDic();
		InitMsg();
	}

	/// <summary>
	/// Slots and the finish count are kept per world, e.g. "FINISH_COUNT_1" in world 1.
	/// </summary>
	private string GetKey(string key)
	{
		return key + "_" + GameMgr.Instance.AtWorld;
	}

	public void Clear()
	{
		ClearMsg();
	}

	private void InitMsg()
	{
		MsgCenter.AddMsg(MsgDefine.MISSION_CHANGE, ChangeMission);
		MsgCenter.AddMsg(MsgDefine.MISSION_ADD_RATE, AddMissionRate);
		MsgCenter.AddMsg(MsgDefine.REFRESH_WORLD, RefreshWorld);
	}

	private void ClearMsg()
	{
		MsgCenter.RemoveMsg(MsgDefine.MISSION_CHANGE, ChangeMission);
		MsgCenter.RemoveMsg(MsgDefine.MISSION_ADD_RATE, AddMissionRate);
		MsgCenter.RemoveMsg(MsgDefine.REFRESH_WORLD, RefreshWorld);
	}

	/// <summary>
	/// A mission was claimed: the next unused mission takes its slot, or the slot empties (-1).
	/// </summary>
	private void ChangeMission(object[] _objs)
	{
		// Looked up before the slot is reassigned, because afterwards the finished mission is no
		// longer in any slot.
		int index = GetSlot((MissionInfo)_objs[0]);
		FinishCount++;
		// Takes the first CanUse mission in list order. Slot missions are InUse and claimed ones
		// are Finish, so neither is picked again.
		MissionInfo next = InfoDic[GameMgr.Instance.AtWorld].Find(info => info.State == MissionState.CanUse);
		int place = next == null ? -1 : next.missionPlace;
		if (index == 0)
			MissionPlace1Index = place;
		else if (index == 1)
			MissionPlace2Index = place;
		else
			MissionPlace3Index = place;
		if (next != null)
			next.SetToUse();
		// Sent after the slot and state are saved, so GetPlaceMission already returns the new
		// mission, or null, by the time the UI is told.
		MsgCenter.SendMsg(NotificationNames.UI_RESETMISSION, next, index);
		MsgCenter.SendMsg(NotificationNames.UI_CHANGEMISSION, 2, index, next);
	}

	private void AddMissionRate(object[] _objs)
	{
		MissionInfo info = (MissionInfo)_objs[0];
		// GetSlot gives -1 if the mission is no longer in any slot.
		MsgCenter.SendMsg(NotificationNames.UI_REFRESHMISSION, info, GetSlot(info));
	}

	private void RefreshWorld(object[] _objs)
	{
		// GetKey now reads the new AtWorld, so the slots and finish count are reloaded from that
		// world's keys.
		InitDic();
		for (int i = 0; i < PLACE_COUNT; i++)
			MsgCenter.SendMsg(NotificationNames.UI_RESETMISSION, GetPlaceMission(i), i);
		MsgCenter.SendMsg(NotificationNames.UI_CHANGEMISSION, 2, 0, null);
	}

	/// <summary>
	/// The current world's missions, one per table row, and its saved slots; slot n starts on mission n.
	/// </summary>
	private void InitDic()
	{
		int world = GameMgr.Instance.AtWorld;
		if (!infoDic.ContainsKey(world))
		{
			infoDic[world] = new List<MissionInfo>();
			foreach (RefMission refMission in RefMission.cacheMap.Values)
				infoDic[world].Add(new MissionInfo(refMission, world, infoDic[world].Count));
		}
		m_missionPlace1Index = PlayerPrefs.GetInt(GetKey(MISSION_PLACE_1_INDEX), 0);
		m_missionPlace2Index = PlayerPrefs.GetInt(GetKey(MISSION_PLACE_2_INDEX), 1);
		m_missionPlace3Index = PlayerPrefs.GetInt(GetKey(MISSION_PLACE_3_INDEX), 2);
		m_finishCount = PlayerPrefs.GetInt(GetKey(FINISH_COUNT), 0);
		// Slot missions are marked InUse on every load, which also keeps ChangeMission's CanUse
		// search from picking them.
		for (int i = 0; i < PLACE_COUNT; i++)
			if (GetPlaceMission(i) != null)
				GetPlaceMission(i).SetToUse();
	}

	public int GetFinishCount()
	{
		return FinishCount;
	}

	/// <summary>
	/// The mission in slot index (0 to PLACE_COUNT - 1); null when the slot is empty.
	/// </summary>
	public MissionInfo GetPlaceMission(int index)
	{
		// Any index other than 0 or 1 reads slot 3.
		int place = index == 0 ? MissionPlace1Index : index == 1 ? MissionPlace2Index : MissionPlace3Index;
		List<MissionInfo> list = InfoDic[GameMgr.Instance.AtWorld];
		// A slot saved as -1 once no unused mission remained, or one pointing past the list,
		// yields null.
		return place >= 0 && place < list.Count ? list[place] : null;
	}

	private int GetSlot(MissionInfo info)
	{
		for (int i = 0; i < PLACE_COUNT; i++)
			if (GetPlaceMission(i) == info)
				return i;
		return -1;
	}

	/// <summary>
	/// A line action: counts for the slot missions of that type whose TargetLine is this line (0: any line).
	/// </summary>
	public void CheckAddMissionRate(MissionType type, int floorIndex)
	{
		for (int i = 0; i < PLACE_COUNT; i++)
		{
			MissionInfo info = GetPlaceMission(i);
			// With floorIndex 2, missions with TargetLine 0 or 2 count, and one with TargetLine 3
			// does not.
			if (info != null && info.refMission.MissionType == type &&
				(info.refMission.TargetLine == 0 || info.refMission.TargetLine == floorIndex))
				info.AddRate();
		}
	}

	/// <summary>
	/// count actions of this type count for the slot missions of that type.
	/// </summary>
	public void CheckAddMissionCount(MissionType type, int count)
	{
		for (int i = 0; i < PLACE_COUNT; i++)
		{
			MissionInfo info = GetPlaceMission(i);
			if (info != null && info.refMission.MissionType == type)
				info.AddCount(count);
		}
	}
}
