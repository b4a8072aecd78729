using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds one world row to its WorldInfo. Buying a world unlocks it, and only unlocked worlds can be
/// switched to.
/// </summary>
public class WorldItemUI
{
	// RVA: 0x4000405 Offset: 0x8 VA: 0x8
	private GameObject itemGO;
	// RVA: 0x4000406 Offset: 0xC VA: 0xC
	private WorldInfo info;
	// RVA: 0x4000407 Offset: 0x10 VA: 0x10
	private Button btnChange;
	// RVA: 0x4000408 Offset: 0x14 VA: 0x14
	private Button btnBuy;
	// RVA: 0x4000409 Offset: 0x18 VA: 0x18
	private Image imgBuy;
	// RVA: 0x400040A Offset: 0x1C VA: 0x1C
	private Shadow shaBuy;
	// RVA: 0x400040B Offset: 0x20 VA: 0x20
	private Text txtCost;
	// RVA: 0x400040C Offset: 0x24 VA: 0x24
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

	// RVA: 0xD07E18 Offset: 0xD07E18 VA: 0xD07E18
	private void OnBuyClick()
	{
		if (UserInfo.money >= info.cost)
		{
			UserInfo.money -= info.cost;
			info.SetLock(false);
			Refresh();
			// Money_Change is not sent here. It is passed as the callback to Fly, so the top-bar
			// counter updates through the fly effect.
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
		if (btnBuy.transform.DOShakePosition(0.84f, new Vector3(2f, 0f, 2f), 19, 90f, false, true, ShakeRandomnessMode.Full) == null)
		{
			return;
		}
		shaBuy.effectColor = new Color(1f, 1f, 1f, 1f);
		shaBuy.DOFade(0f, 0.84f).SetUpdate(true);
		imgBuy.DOFade(0f, 0.24f).SetDelay(0.4f).SetUpdate(true);
		// Starting at 0.6s, this ramps the image alpha from 0 back to 1 over 0.2s. It follows the
		// 0.24s fade-out that began at 0.4s.
		DOTween.To(() => 0f,
			val
			=> imgBuy.color = new Color(1f, 1f, 1f, val),
			1f, 0.2f)
			.SetUpdate(true)
			.SetDelay(0.6f);
	}

	// RVA: 0xD07E60 Offset: 0xD07E60 VA: 0xD07E60
	private void OnChangeClick()
	{
		// Locked worlds ignore the click even if the button is still interactable.
		if (info.isLock)
			return;
		MsgCenter.SendMsg("Play_Music_Effect", "Btn");
		MsgCenter.SendMsg("WorldItem_Click", info.index, false);
	}

	// RVA: 0xD07900 Offset: 0xD07900 VA: 0xD07900
	public void Refresh()
	{
		btnChange.interactable = !info.isLock;
		btnBuy.gameObject.SetActive(info.isLock);
		txtCost.text = info.cost.ToString();
	}
}
