/*
 * Binds one world list row to a WorldInfo. The row's own button switches to an unlocked world, and
 * BtnBuy unlocks a locked one for info.cost coins. Refresh keeps both buttons and the cost text in
 * step with the lock state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WorldItemUI
{
	private GameObject itemGO;
	private WorldInfo info;
	private Button btnChange;
	private Button btnBuy;
	private Image imgBuy;
	private Shadow shaBuy;
	private Text txtCost;
	private Outline otlChange;

	/// <summary>
	/// The row is the change button; its BtnBuy (with Cost) unlocks the world.
	/// </summary>
	public void SetData(GameObject _itemGO, WorldInfo _info)
	{
		itemGO = _itemGO;
		info = _info;
		btnChange = itemGO.GetComponent<Button>();
		btnBuy = itemGO.transform.Find("BtnBuy").GetComponent<Button>();
		imgBuy = btnBuy.GetComponent<Image>();
		shaBuy = btnBuy.GetComponent<Shadow>();
		txtCost = itemGO.transform.Find("BtnBuy/Cost").GetComponent<Text>();
		itemGO.transform.Find("Name").GetComponent<Text>().text = info.refWorld.Name;
		btnChange.onClick.AddListener(OnChangeClick);
		btnBuy.onClick.AddListener(OnBuyClick);
		Refresh();
	}

	private void OnBuyClick()
	{
		// Money is deducted here directly, so 500 coins with a cost of 300 leaves 200.
		// Money_Change is sent only from the fly effect's callback.
		if (UserInfo.money >= info.cost)
		{
			UserInfo.money -= info.cost;
			info.SetLock(false);
			Refresh();
			new FlyDoTweenEffect().Fly(
				btnBuy.transform.position,
				new Vector3(213f, 1255f, 0f),
				((RectTransform)btnBuy.transform).rect,
				() => MsgCenter.SendMsg("Money_Change", null, false),
				true,
				false,
				null,
				null,
				false,
				"money2");
			return;
		}

		MsgCenter.SendMsg("Play_Music_Effect", "NoMoneyBuy");
		// If the shake tween comes back null, the fade feedback below is skipped.
		if (btnBuy.transform.DOShakePosition(0.84f, new Vector3(2f, 0f, 2f), 19, 90f, false, true, ShakeRandomnessMode.Full) == null)
		{
			return;
		}
		shaBuy.effectColor = new Color(1f, 1f, 1f, 1f);
		shaBuy.DOFade(0f, 0.84f).SetUpdate(true);
		imgBuy.DOFade(0f, 0.24f).SetDelay(0.4f).SetUpdate(true);
		// This tween runs after a 0.6 s delay and takes the image alpha from 0 back to 1,
		// restoring the button that faded out at 0.4 s.
		DOTween.To(() => 0f,
			val
			=> imgBuy.color = new Color(1f, 1f, 1f, val),
			1f, 0.2f)
			.SetUpdate(true)
			.SetDelay(0.6f);
	}

	private void OnChangeClick()
	{
		// Locked rows ignore the click even though Refresh also makes their button
		// non-interactable.
		if (info.isLock)
			return;
		MsgCenter.SendMsg("Play_Music_Effect", "Btn");
		MsgCenter.SendMsg("WorldItem_Click", info.index, false);
	}

	public void Refresh()
	{
		// The lock state drives the two buttons in opposite ways: a locked row disables the change
		// button and shows BtnBuy.
		btnChange.interactable = !info.isLock;
		btnBuy.gameObject.SetActive(info.isLock);
		txtCost.text = info.cost.ToString();
	}
}
