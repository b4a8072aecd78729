using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds one worker row prefab to its TruckInfo and drives its upgrade button, level text, cost text
/// and arrow icons.
/// </summary>
public class WorkerUI
{
	private GameObject itemGO;
	private TruckInfo info;
	private Button btnUpgrade;
	private Text txtLevel;
	private Text txtCost;
	private GameObject arrow;
	private Image imgUpgrade;
	private Shadow shaUpgrade;
	private ParticleSystem upgradeFX;
	// Set while the affordable pulse runs.
	private bool isPulsing;

	/// <summary>
	/// The truck's upgrade cost; 0 once it is at max level.
	/// </summary>
	private long workerPrice
	{
		get { return info.CheckMax() ? 0L : (long)info.GetUpgradeCost(); }
	}

	public void SetData(GameObject _itemGO, TruckInfo _info)
	{
		itemGO = _itemGO;
		info = _info;
		btnUpgrade = itemGO.transform.Find("PayContent").GetComponent<Button>();
		txtLevel = itemGO.transform.Find("LevelTxt").GetComponent<Text>();
		txtCost = itemGO.transform.Find("PayContent/Cost").GetComponent<Text>();
		arrow = itemGO.transform.Find("PayContent/arrow-up").gameObject;
		imgUpgrade = btnUpgrade.GetComponent<Image>();
		shaUpgrade = btnUpgrade.GetComponent<Shadow>();
		upgradeFX = itemGO.transform.Find("upgradeFX").GetComponent<ParticleSystem>();
		// Listeners are cleared first so that rebinding a reused row does not stack several
		// TryUpgrade calls on one click.
		btnUpgrade.onClick.RemoveAllListeners();
		btnUpgrade.onClick.AddListener(TryUpgrade);
	}

	private void TryUpgrade()
	{
		// A price of 0 or less means the worker is maxed, and the button does nothing.
		if (workerPrice <= 0L)
		{
			return;
		}
		if (UserInfo.money >= workerPrice)
		{
			// Upgrade takes the current level's price from the wallet.
			info.Upgrade();
			Refresh();
			MsgCenter.SendMsg("Play_Music_Effect", "UpgradeOK");
			upgradeFX.Play();
			PlayerPrefs.SetInt("Play_Guide", 1);
			MsgCenter.SendMsg("Money_Change");
			// An upgrade moves the tutorial forward only when it is at step 6, and it moves it to
			// step 7.
			if (UserInfo.guideStep == 6)
			{
				MsgCenter.SendMsg("New_Guide_State", new object[] { 7 });
			}
		}
		else
		{
			MsgCenter.SendMsg("Play_Music_Effect", "NoMoneyBuy");
			// For the no-money feedback, SetUpdate(true) keeps the tweens running while timeScale
			// is zero. The final zero-duration tween snaps the image alpha back to 1 after 0.6s.
			if (btnUpgrade.transform.DOShakePosition(0.84f, new Vector3(2f, 0f, 2f), 19, 90f, false, true, ShakeRandomnessMode.Full) == null)
			{
				return;
			}
			shaUpgrade.effectColor = new Color(1f, 1f, 1f, 1f);
			shaUpgrade.DOFade(0f, 0.84f).SetUpdate(true);
			imgUpgrade.DOFade(0f, 0.2f).SetDelay(0.4f).SetUpdate(true);
			DOTween.To(() => 0f, value =>
			{ imgUpgrade.color = new Color(1f, 1f, 1f, value); }, 1f, 0f)
				.SetUpdate(true).SetDelay(0.6f);
		}
	}

	public void Clear()
	{
		btnUpgrade.onClick.RemoveAllListeners();
		btnUpgrade.transform.DOKill(false);
	}

	public void Refresh()
	{
		txtLevel.text = "Level " + info.Level;
		// Arrow tiers: levels 2–4 show one arrow, 5–17 show two and 18 and above show three. Below
		// level 2 the arrows are left untouched.
		if (info.Level >= 2)
		{
			int arrowCount = 1;
			if (info.Level >= 18)
			{
				arrow.transform.GetChild(0).GetComponent<Image>().sprite
					= ResCenter.GetSprite("Arrow3Icon", false);
				arrowCount = 3;
			}
			else if (info.Level >= 5)
			{
				arrow.transform.GetChild(0).GetComponent<Image>().sprite
					= ResCenter.GetSprite("Arrow2Icon", false);
				arrowCount = 2;
			}
			else 
			{
				arrow.transform.GetChild(0).GetComponent<Image>().sprite
					= ResCenter.GetSprite("ArrowIcon", false);
			}
			for (int i = 0; i < arrowCount; i++)
			{
				// Missing arrow slots are cloned from child 0 after its sprite is set, so each new
				// clone copies the current tier's sprite.
				if (arrow.transform.GetChildCount() <= i)
				{
					Transform arrowClone = GameObject.Instantiate(arrow.transform.GetChild(0));
					arrowClone.SetParent(arrow.transform);
					arrowClone.localScale = Vector3.one;
				}
				arrow.transform.GetChild(i).gameObject.SetActive(true);
			}
			for (int j = arrowCount; j < arrow.transform.GetChildCount(); j++)
			{
				arrow.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
		// A price of 0 or less means the worker is maxed. Returning here leaves any pulse tween as
		// it is.
		if (workerPrice <= 0L)
		{
			txtCost.text = "Max";
			return;
		}
		txtCost.text = workerPrice.ToString();
		if (workerPrice <= UserInfo.money)
		{
			// isPulsing ensures the pulse starts only once, so repeated Refresh calls do not
			// stack looping tweens. It is cleared below when the price becomes unaffordable, which
			// lets the pulse restart later.
			if (!isPulsing)
			{
				if (btnUpgrade.transform.DOScale(1.1f, 0.5f) != null)
				{
					btnUpgrade.transform.DOScale(1f, 0.5f).SetDelay(0.5f).SetUpdate(true).SetLoops(-1, LoopType.Restart);
					isPulsing = true;
					return;
				}
			}
		}
		else
		{
			btnUpgrade.transform.DOKill(false);
			btnUpgrade.transform.localScale = Vector3.one;
			isPulsing = false;
		}

	}
}
