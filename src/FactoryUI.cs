/*
 * Drives one factory upgrade item for a FactoryInfo's start level. SetData finds the level label,
 * cost label, upgrade button, arrow and particle effect under the item. It hides the arrow and
 * effect and shows the start level and its upgrade cost. Clicks go to TryUpgrade, which charges
 * gold, calls UpgradeStart and refreshes both labels. Clear detaches the handler, hides the item
 * and drops the references.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工厂界面显示
/// </summary>
public class FactoryUI
{
    private GameObject itemGO;          //界面
    private FactoryInfo info;
    private Button btnUpgrade;          //升级按钮
    private Text txtLevel;              //等级显示
    private Text txtCost;               //花费
    private GameObject arrow;           //升级提示箭头
    private ParticleSystem upgradeFX;   //升级提示特效
    private Image imgUpgrade;           //升级按钮背景
    private Shadow shaUpgrade;          //升级按钮阴影

    //设置展示信息
    public void SetData(GameObject _itemGO, FactoryInfo _info)
    {
        this.itemGO = _itemGO;
        this.info = _info;

        itemGO.SetActive(true);
        txtLevel = this.itemGO.transform.Find("Icon/Level").GetComponent<Text>();
        txtCost = this.itemGO.transform.Find("Upgrade/Cost").GetComponent<Text>();
        btnUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Button>();
        imgUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Image>();
        shaUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Shadow>();
        arrow = this.itemGO.transform.Find("Arrow").gameObject;
        upgradeFX = this.itemGO.transform.Find("UpgradeFx").GetComponent<ParticleSystem>();

        // The level text gets a fixed opaque tint of RGB 199, 178, 153 on every bind.
        txtLevel.color = new Color(199/255f, 178/255f, 153/255f, 1);
        arrow.SetActive(false);
        upgradeFX.gameObject.SetActive(false);

        EventTriggerListener.Get(btnUpgrade.gameObject).onClick = TryUpgrade;
        txtLevel.text = "LV." + info.StartLevel.ToString();
        txtCost.text = info.GetStartUpgradeCost().ToString();
        shaUpgrade.enabled = false;
        imgUpgrade.raycastTarget = false;
        // The Vector4 converts implicitly to Vector3 by dropping w, so this puts the button at its
        // parent's origin.
        imgUpgrade.transform.localPosition = new Vector4(0, 0, 0, 0);
    }

    //尝试升级工厂
    private void TryUpgrade()
    {
        if (!info.CheckCanUpgradeStart())
        {
            // When CheckCanUpgradeStart fails, the tip is LevelMax if CheckStartMax returns true
            // and NoMoney otherwise.
            FSGameTip.GetInstance().ShowTip(info.CheckStartMax() ? MsgType.LevelMax : MsgType.NoMoney);
            return;
        }
        // Gold is charged with the cost from GetStartUpgradeCost, read before UpgradeStart runs.
        // Refresh then shows the values info holds afterwards; for example, a StartLevel of 3 is
        // shown as "LV.3".
        CurrencyMgr.Instance.Gold -= info.GetStartUpgradeCost();
        info.UpgradeStart();
        Refresh();
    }

    //关闭展示信息，初始化数据
    public void Clear()
    {
        if (btnUpgrade != null)
        {
            EventTriggerListener.Get(btnUpgrade.gameObject).onClick = null;
        }

        if (itemGO != null)
        {
            itemGO.SetActive(false);
        }

        itemGO = null;
        info = null;
        btnUpgrade = null;
        txtLevel = null;
        txtCost = null;
    }

    //刷新信息
    public void Refresh()
    {
        if (txtCost != null)
            txtCost.text = info.GetStartUpgradeCost().ToString();

        if (txtLevel != null)
            txtLevel.text = "LV." + info.StartLevel.ToString();
    }
}
