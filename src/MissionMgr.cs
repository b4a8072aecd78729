using System.Collections.Generic;
using LorraVia.Bundles.Internal;

/// <summary>
/// Owns every mission, grouped by int key in infoDic, and the slots the screen shows.
/// </summary>
public class MissionMgr : Singleton<MissionMgr>
{
	private Dictionary<int, List<MissionInfo>> infoDic;

	/// <summary>
	/// Matches the three slot index fields, keys and properties below. A fourth slot would need its
	/// own field, key and property, because the slots are not kept in an array.
	/// </summary>
	public const int PLACE_COUNT = 3;

	private const string MISSION_PLACE_1_INDEX = "MISSION_PLACE_1_INDEX";

	private int m_missionPlace1Index;

	private const string MISSION_PLACE_2_INDEX = "MISSION_PLACE_2_INDEX";

	private int m_missionPlace2Index;

	private const string MISSION_PLACE_3_INDEX = "MISSION_PLACE_3_INDEX";

	private int m_missionPlace3Index;

	/// <summary>
	/// Total of finished missions, kept apart from each slot's own state.
	/// </summary>
	private const string FINISH_COUNT = "FINISH_COUNT";

	private int m_finishCount;

	public Dictionary<int, List<MissionInfo>> InfoDic
	{
		get
		{
			return null;
		}
	}

	public int MissionPlace1Index
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public int MissionPlace2Index
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public int MissionPlace3Index
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public int FinishCount
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public void Init()
	{
	}

	private string GetKey(string key)
	{
		return default(string);
	}

	public void Clear()
	{
	}

	private void InitMsg()
	{
	}

	private void ClearMsg()
	{
	}

	private void ChangeMission(object[] _objs)
	{
	}

	private void AddMissionRate(object[] _objs)
	{
	}

	private void RefreshWorld(object[] _objs)
	{
	}

	private void InitDic()
	{
	}

	public int GetFinishCount()
	{
		return default(int);
	}

	public MissionInfo GetPlaceMission(int index)
	{
		return null;
	}

	public void CheckAddMissionRate(MissionType type, int floorIndex)
	{
	}

	public void CheckAddMissionCount(MissionType type, int count)
	{
	}
}
