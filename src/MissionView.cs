/*
 * Binds one mission slot's UI item to a MissionInfo. InitView finds the child widgets by name
 * once, ChangeMission swaps in the shown mission and redraws, and the claim button pays out and
 * finishes the mission once its target is reached.
 */
using UnityEngine;
using UnityEngine.UI;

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

	public MissionView(GameObject itemGO)
	{
		this.itemGO = itemGO;
		InitView();
	}

	private void OnGetClick()
	{
		// Ignores clicks on an empty slot or an unmet target. The reward is paid before Finish
		// sends MISSION_CHANGE, which hands the slot to the next mission.
		if (!CheckFinish())
			return;
		info.GetGain();
		info.Finish();
	}

	private void InitView()
	{
		btnGet = itemGO.transform.Find("BtnGet").GetComponent<Button>();
		// A pooled item may still carry the listener of its previous view.
		btnGet.onClick.RemoveAllListeners();
		btnGet.onClick.AddListener(OnGetClick);
		imgReward = itemGO.transform.Find("Reward").GetComponent<Image>();
		txtDesc = itemGO.transform.Find("Desc").GetComponent<Text>();
		imgFill = itemGO.transform.Find("Fill").GetComponent<Image>();
		txtRate = itemGO.transform.Find("Rate").GetComponent<Text>();
		finish = itemGO.transform.Find("Finish").gameObject;
	}

	/// <summary>
	/// Empties the slot: no mission, no progress.
	/// </summary>
	public void Clear()
	{
		info = null;
		txtDesc.text = string.Empty;
		txtRate.text = string.Empty;
		imgFill.fillAmount = 0f;
		finish.SetActive(false);
	}

	public void Refresh()
	{
		// Needs a mission set through ChangeMission; after Clear, info is null.
		imgReward.sprite = ResCenter.GetSprite(info.refMission.CurrencyType.ToString(), false);
		txtDesc.text = info.refMission.Desc;
		txtRate.text = info.CurCount + "/" + info.refMission.TargetNum;
		// The float cast avoids integer division, so 3 of 5 gives 0.6 rather than 0.
		imgFill.fillAmount = (float)info.CurCount / info.refMission.TargetNum;
		finish.SetActive(CheckFinish());
	}

	public Vector3 GetPos()
	{
		return itemGO.transform.position;
	}

	public void ChangeMission(MissionInfo _info)
	{
		info = _info;
		Refresh();
	}

	/// <summary>
	/// The slot's mission has reached its target and can be claimed.
	/// </summary>
	public bool CheckFinish()
	{
		return info != null && info.CheckArriveTarget();
	}
}
