/*
 * Binds one shop entry GameObject to a ShopItemInfo. SetData stores the info, fills the background
 * sprite and name, then calls Refresh to choose and fill one of two info panels, and finally wires
 * the button to OnClick. A giftType of 0 shows Info1 with the remaining VIP card days or two price
 * texts, and any other type shows Info0 with an icon and a "＋" value. After ClearData the view
 * holds no GameObject, so it cannot be given new data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemView
{
	private GameObject itemGo;
	private ShopItemInfo shopItemInfo;
	private Button btnClick;

	/// <summary>
	/// The entry's layout is a Button with the Bg, Name, Info0 and Info1 children.
	/// </summary>
	public ShopItemView(GameObject itemGo)
	{
		this.itemGo = itemGo;
		btnClick = itemGo.GetComponent<Button>();
	}

	public void SetData(ShopItemInfo itemInfo)
	{
		shopItemInfo = itemInfo;
		itemGo.transform.Find("Bg").GetComponent<Image>().sprite
			= ResCenter.GetSprite(itemInfo.icon, false);
		itemGo.transform.Find("Name").GetComponent<Text>().text
			= itemInfo.text;
		// Refresh reads shopItemInfo, so it has to run after the assignment above.
		Refresh();
		// Clearing listeners before adding one keeps a single OnClick when SetData is called again
		// on the same entry.
		btnClick.onClick.RemoveAllListeners();
		btnClick.onClick.AddListener(OnClick);
	}

	public void ClearData()
	{
		btnClick.onClick.RemoveAllListeners();
		itemGo = null;
		shopItemInfo = null;
		btnClick = null;
	}

	private void Refresh()
	{
		if (shopItemInfo.giftType == 0)
		{
			btnClick.transform.Find("Info1").gameObject.SetActive(true);
			btnClick.transform.Find("Info0").gameObject.SetActive(false);
			// A positive surplus writes the same day count to both texts, so 3 becomes "3d" in
			// each; otherwise the texts get two fixed price strings.
			if (UserInfo.vipCardSurplus > 0)
			{
				btnClick.transform.Find("Info1/Text1").GetComponent<Text>().text
					= btnClick.transform.Find("Info1/Text2").GetComponent<Text>().text
					= UserInfo.vipCardSurplus + "d";
			}
			else
			{
				Transform transform = btnClick.transform;
				string text = "$";
				transform.Find("Info1/Text1").GetComponent<Text>().text
					= text + "2.99";
				transform.Find("Info1/Text2").GetComponent<Text>().text
					= text + "0.00";
			}
		}
		else
		{
			btnClick.transform.Find("Info1").gameObject.SetActive(false);
			btnClick.transform.Find("Info0").gameObject.SetActive(true);
			Transform transform = btnClick.transform;
			// Type 1 shows Icon2 with a "＋$" prefix, and every other nonzero type shows Icon1 with
			// a bare "＋".
			if (shopItemInfo.giftType == 1)
			{
				transform.Find("Info0/Icon2").gameObject.SetActive(true);
				transform.Find("Info0/Icon1").gameObject.SetActive(false);
				transform.Find("Info0/Text")
					.GetComponent<Text>().text = "＋$" + shopItemInfo.giftValue;
			}
			else
			{
				transform.Find("Info0/Icon2").gameObject.SetActive(false);
				transform.Find("Info0/Icon1").gameObject.SetActive(true);
				transform.Find("Info0/Text")
					.GetComponent<Text>().text = "＋" + shopItemInfo.giftValue;
			}
		}
	}

	private void OnClick()
	{
		MsgCenter.SendMsg("Play_Music_Effect", "Btn");
		// Only giftType 0 entries do anything beyond the click sound.
		if (shopItemInfo.giftType == 0)
		{
			ADManager.Instance.PlayIAP(shopItemInfo.giftValue,
				delegate
				{
					MsgCenter.SendMsg("VipCardChange", null, false);
					new FlyDoTweenEffect().FlyByType(
						btnClick.transform.position,
						new Vector3(-506f, 1253f, 0f),
						"coin32");
				});
		}
	}
}
