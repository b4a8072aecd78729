/// <summary>
/// Holds one mission's progress count and state; CUR_COUNT and MISSION_STATE name the saved values
/// for these two fields.
/// </summary>
public class MissionInfo
{
	private int m_curCount;

	private const string CUR_COUNT = "CUR_COUNT";

	private MissionState m_state;

	private const string MISSION_STATE = "MISSION_STATE";

	/// <summary>
	/// The second gold timing is twice the first: 60.0 against 30.0.
	/// </summary>
	private const double GOLD_GAIN_TIME_1 = 30.0;

	private const double GOLD_GAIN_TIME_2 = 60.0;

	private int worldIndex;

	public RefMission refMission { get; private set; }

	public int CurCount
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public MissionState State
	{
		get
		{
			return default(MissionState);
		}
		set
		{
		}
	}

	public int missionPlace { get; private set; }

	private int CheckDefaultCount()
	{
		return default(int);
	}

	private string GetKey(string key)
	{
		return default(string);
	}

	public bool CheckArriveTarget()
	{
		return default(bool);
	}

	public void AddRate()
	{
	}

	public void AddCount(int count)
	{
	}

	public void Finish()
	{
	}

	public void GetGain()
	{
	}

	public void SetToUse()
	{
	}
}
