/*
 * Runs the top bar that shows the coin and diamond counters, a tutorial guide marker and a pool of
 * flying icons. InitCtrl caches the child widgets, and InitMsg and ClearMsg subscribe and
 * unsubscribe the same four MsgCenter handlers. The counter handlers tween the displayed number
 * toward the UserInfo value and pulse the icon. SetGuide moves the marker onto a widget under the
 * window's parent, chosen by tutorial step. ShowFlyCoin sends Get_Coin messages and animates
 * pooled flyHelp children toward the coin icon.
 */
using System;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TopDataWindow : BaseWindowWrapper<TopDataWindow>
{
	private Text txtMoney;
	private Image imgMoney;
	private Transform guide;
	private Text txtDiamond;
	private Image imgDiamond;
	private Transform flyHelp;

	protected override void InitCtrl()
	{
		txtMoney = transform.Find("BgCoin/TxtCoin").GetComponent<Text>();
		imgMoney = transform.Find("BgCoin/ImgCoin").GetComponent<Image>();
		txtDiamond = transform.Find("BgDiamond/TxtDiamond").GetComponent<Text>();
		imgDiamond = transform.Find("BgDiamond/ImgDiamond").GetComponent<Image>();
		guide = transform.Find("Guide");
		flyHelp = transform.Find("FlyHelp");
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		MsgCenter.SendMsg("Play_Music_Effect", "OpenScreen");
	}

	protected override void OnOpen()
	{
		// Sending Money_Change and Diamond_Change on open makes the counters tween from their
		// displayed text to UserInfo.money and UserInfo.diamond.
		MsgCenter.SendMsg("Money_Change");
		MsgCenter.SendMsg("Diamond_Change");
	}

	protected override void InitMsg()
	{
		MsgCenter.AddMsg("Money_Change", GoldChange);
		MsgCenter.AddMsg("New_Guide_State", SetGuide);
		MsgCenter.AddMsg("Diamond_Change", DiamondChange);
		MsgCenter.AddMsg("Show_Fly_Coin", ShowFlyCoin);
	}

	protected override void ClearMsg()
	{
		// The removals mirror InitMsg's additions one for one, so the two lists need to change
		// together.
		MsgCenter.RemoveMsg("Money_Change", GoldChange);
		MsgCenter.RemoveMsg("New_Guide_State", SetGuide);
		MsgCenter.RemoveMsg("Diamond_Change", DiamondChange);
		MsgCenter.RemoveMsg("Show_Fly_Coin", ShowFlyCoin);
	}

	private void DiamondChange(object[] _objs)
	{
		// The getter parses txtDiamond.text with Convert.ToInt32 on each tween step, so the text
		// must hold a plain integer or a FormatException is thrown.
		DOTween.To(
			() => Convert.ToInt32(txtDiamond.text),
			val => txtDiamond.text = val.ToString(),
			UserInfo.diamond, 0.5f);
		// The icon grows to 1.2 over 0.2 s after a 0.3 s delay, following a curve that rises
		// steeply and then flattens. SetUpdate(true) runs the tween on unscaled time, so a
		// timeScale of 0 does not stop it.
		imgDiamond.transform.DOScale(1.2f, 0.2f)
			.SetEase(new AnimationCurve(
				new Keyframe(0f, 0f, 2f, 2f),
				new Keyframe(1f, 1f, 0f, 0f)))
			.SetDelay(0.3f)
			.SetUpdate(true);
	}

	private void SetGuide(object[] _objs)
	{
		// The marker is hidden first, so any step outside 1 to 6 leaves it hidden.
		guide.gameObject.SetActive(false);
		// _objs[0] must be a boxed int, because unboxing any other type throws
		// InvalidCastException.
		int step = (int)_objs[0];
		// Steps map to targets as follows: 1 to BuildContent item 1's PayContent, 2 to Bottom/Car,
		// 3 to Bottom/Worker, 4 to CarContent item 1's PayContent, 5 to CarContent item 1 itself,
		// and 6 to BuildContent item 1's PayContent, found in two lookups.
		if (step != 1)
		{
			if (step != 2)
			{
				if (step != 3)
				{
					if (step != 4)
					{
						if (step != 5)
						{
							if (step == 6)
							{
								if (guide.position != guide.parent.
									Find("TopInfo/Top/BuildContent/BuildLayout/Scroll View/"
									+ "Viewport/Content/1").
									Find("PayContent").transform.position)
								{
									guide.position = guide.parent.Find("TopInfo/Top/BuildContent/" +
										"BuildLayout/Scroll View/Viewport/Content/1")
										.Find("PayContent").transform.position;
								}
								guide.gameObject.SetActive(true);
							}
						}
						else
						{
							if (guide.position != guide.parent.Find("TopInfo/Top/CarContent/" +
								"CarLayout/Scroll View/Viewport/Content/1").transform.position)
							{
								guide.position = guide.parent.Find("TopInfo/Top/CarContent/" +
									"CarLayout/Scroll View/Viewport/Content/1").transform.position;
							}
							guide.gameObject.SetActive(true);
						}
					}
					else
					{
						if (guide.position != guide.parent.Find("TopInfo/Top/CarContent/" +
							"CarLayout/Scroll View/Viewport/Content/1/PayContent").position)
						{
							guide.position = guide.parent.Find("TopInfo/Top/CarContent/" +
								"CarLayout/Scroll View/Viewport/Content/1/PayContent").position;
						}
						guide.gameObject.SetActive(true);
					}
				}
				else
				{
					if (guide.position != guide.parent.Find("Bottom/Worker").transform.position)
					{
						guide.position = guide.parent.Find("Bottom/Worker").transform.position;
					}
					guide.gameObject.SetActive(true);
				}
			}
			else
			{
				if (guide.position != guide.parent.Find("Bottom/Car").transform.position)
				{
					guide.position = guide.parent.Find("Bottom/Car").transform.position;
				}
				guide.gameObject.SetActive(true);
			}
		}
		else
		{
			if (guide.position != guide.parent.Find("TopInfo/Top/BuildContent" +
				"/BuildLayout/Scroll View/Viewport/Content/1/PayContent").transform.position)
			{
				guide.position = guide.parent.Find("TopInfo/Top/BuildContent" +
					"/BuildLayout/Scroll View/Viewport/Content/1/PayContent").transform.position;
			}
			guide.gameObject.SetActive(true);
		}
	}

	private void GoldChange(object[] _objs)
	{
		DOTween.To(
			() => Convert.ToInt32(txtMoney.text),
			val => txtMoney.text = val.ToString(),
			UserInfo.money, 0.5f);
		imgMoney.transform.DOScale(1.2f, 0.2f)
			.SetEase(new AnimationCurve(
				new Keyframe(0f, 0f, 2f, 2f),
				new Keyframe(1f, 1f, 0f, 0f)))
			.SetDelay(0.3f)
			.SetUpdate(true);
	}

	// "Show_Fly_Coin" with a screen point and a coin amount (int): the icons fly from there to the coin counter.
	private void ShowFlyCoin(object[] objs)
	{
		// Integer division gives one Get_Coin per 15 coins. For example, 40 gives 2 messages and
		// anything under 15 gives none. Each message gets a random offset with x from -50 to 49
		// and y from 0 to 49.
		for (int i = 0; i < (int)objs[1] / 15; i++)
		{
			MsgCenter.SendMsg("Get_Coin",
				new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(0, 50), 0f)
				+ (Vector3)objs[0]);
		}
		// The flight uses the default count of 15 icons whatever the amount.
		ShowFlyEffect((Vector3)objs[0], imgMoney.transform.position);
	}

	private void ShowFlyEffect(Vector3 start, Vector3 final, int count = 15, string iconStr = "money2")
	{
		// Only an empty pool returns early, and the loop reads children 0 to count-1, so flyHelp
		// needs at least count children.
		if (flyHelp.childCount <= 0)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			Transform child = flyHelp.GetChild(i);
			Vector3 start2 = new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(0, 50), 0f) + start;
			Vector3 vector = new Vector3(UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(-1, 1), 0f);
			Action<float> updateCallback = delegate (float t)
			{
				// Each update recomputes the direction to final and moves the icon 20 units along
				// it, without using the tween parameter t.
				vector = (final - ((RectTransform)child).position).normalized;
				((RectTransform)child).position += 20f * vector;
			};
			Action completeCallback = delegate ()
			{
				// Moving a finished icon to the end of flyHelp changes which child a later call
				// reaches by index.
				child.SetAsLastSibling();
				child.gameObject.SetActive(false);
			};
			((RectTransform)child).sizeDelta = new Vector2(20f, 20f);
			child.position = start2;
			child.gameObject.SetActive(true);
			new FlyDoTweenEffect().Fly(start2, final, default(Rect),
				null, true, true, updateCallback, completeCallback, false, iconStr);
		}
	}
}
