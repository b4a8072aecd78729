using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen entry for one mission, showing the single MissionInfo held in info.
/// </summary>
public class MissionView
{
	private GameObject itemGO;

	private MissionInfo info;

	private Button btnGet;

	private Image imgReward;

	private Text txtDesc;

	private Image imgFill;

	private Text txtRate;

	private GameObject finish;

	private void OnGetClick()
	{
	}

	private void InitView()
	{
	}

	public void Refresh()
	{
	}

	public Vector3 GetPos()
	{
		return default(Vector3);
	}

	public void ChangeMission(MissionInfo _info)
	{
	}

	public bool CheckAllFinish()
	{
		return default(bool);
	}
}
