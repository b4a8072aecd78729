/// <summary>
/// Tracks one mission's progress and state in one world, writing each change straight to
/// PlayerPrefs under a key that holds both the mission's table index and the world, so the same
/// table row keeps separate progress per world. Counting goes through AddCount, which caps the
/// count at TargetNum and sends MISSION_ADD_RATE. Finish marks the mission done and sends
/// MISSION_CHANGE, after which MissionMgr fills the slot. The constructor reads saved values back,
/// so a new mission starts at count 0 with state CanUse.
/// </summary>
public class MissionInfo
{
	private int m_curCount;

	private const string CUR_COUNT = "CUR_COUNT";

	private MissionState m_state;

	private const string MISSION_STATE = "MISSION_STATE";

	private const double GOLD_GAIN_TIME_1 = 30.0;

	private const double GOLD_GAIN_TIME_2 = 60.0;

	private int worldIndex;

	public RefMission refMission { get; private set; }

	public int CurCount
	{
		get
		{
			return m_curCount;
		}
		set
		{
			m_curCount = value;
			UnityEngine.PlayerPrefs.SetInt(GetKey(CUR_COUNT), value);
		}
	}

	public MissionState State
	{
		get
		{
			return m_state;
		}
		set
		{
			m_state = value;
			UnityEngine.PlayerPrefs.SetInt(GetKey(MISSION_STATE), (int)value);
		}
	}

	/// <summary>
	/// Position of this mission in its world's list; a slot holds this number.
	/// </summary>
	public int missionPlace { get; private set; }

	public MissionInfo(RefMission refMission, int worldIndex, int missionPlace)
	{
		this.refMission = refMission;
		this.worldIndex = worldIndex;
		this.missionPlace = missionPlace;
		m_curCount = UnityEngine.PlayerPrefs.GetInt(GetKey(CUR_COUNT), CheckDefaultCount());
		m_state = (MissionState)UnityEngine.PlayerPrefs.GetInt(GetKey(MISSION_STATE), (int)MissionState.CanUse);
	}

	private int CheckDefaultCount()
	{
		return default(int);
	}

	private string GetKey(string key)
	{
		// For mission Index 4 in world 1 this gives "CUR_COUNT_4_1". refMission and worldIndex
		// must be set before this runs, so the constructor assigns them before reading.
		return key + "_" + refMission.Index + "_" + worldIndex;
	}

	public bool CheckArriveTarget()
	{
		return CurCount >= refMission.TargetNum;
	}

	public void AddRate()
	{
		AddCount(1);
	}

	public void AddCount(int count)
	{
		// The count never passes the target: 4 + 3 with TargetNum 5 stores 5.
		CurCount = System.Math.Min(CurCount + count, refMission.TargetNum);
		MsgCenter.SendMsg(MsgDefine.MISSION_ADD_RATE, this);
	}

	public void Finish()
	{
		State = MissionState.Finish;
		MsgCenter.SendMsg(MsgDefine.MISSION_CHANGE, this);
	}

	/// <summary>
	/// Gold pays 30 s of income, or 60 s for a mission of several steps; diamonds pay one per step.
	/// </summary>
	public void GetGain()
	{
		if (refMission.CurrencyType == CurrencyType.Gold)
			CurrencyMgr.Instance.Gold += GameMgr.Instance.factoryInfo.GetAllGain() *
				(refMission.TargetNum > 1 ? GOLD_GAIN_TIME_2 : GOLD_GAIN_TIME_1);
		else
			CurrencyMgr.Instance.Diamond += refMission.TargetNum;
	}

	public void SetToUse()
	{
		State = MissionState.InUse;
	}
}
