/*
 * Drives one upgrade item for a FloorInfo. SetData finds the arrow, level label, upgrade button,
 * cost label and particle effect, hides the arrow and effect, and shows info's level and upgrade
 * cost. TryUpgrade plays a click sound, charges gold, calls Upgrade, reports UpgradeLine mission
 * progress and refreshes the labels. Clear detaches the handler, hides the item and drops the
 * references.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 狗舍升级界面显示
/// </summary>
public class UpgradeUI
{
    private GameObject itemGO;          //界面
    private FloorInfo info;
    private GameObject arrow;           //升级提示箭头
    private Text txtLevel;              //等级显示
    private Button btnUpgrade;          //升级按钮
    private Text txtCost;               //花费
    private ParticleSystem upgradeFX;   //升级提示特效
    private Image imgUpgrade;           //升级按钮背景
    private Shadow shaUpgrade;          //升级按钮阴影

    //设置数据
    public void SetData(GameObject _itemGO, FloorInfo _info)
    {
        itemGO = _itemGO;
        info = _info;

        itemGO.SetActive(true);
        arrow = itemGO.transform.Find("Arrow").gameObject;
        txtLevel = itemGO.transform.Find("Icon/Level").GetComponent<Text>();
        btnUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Button>();
        txtCost = this.itemGO.transform.Find("Upgrade/Cost").GetComponent<Text>();
        upgradeFX = itemGO.transform.Find("UpgradeFx").GetComponent<ParticleSystem>();
        imgUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Image>();
        shaUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Shadow>();

        txtLevel.color = new Color(199 / 255f, 178 / 255f, 153 / 255f, 1);
        arrow.SetActive(false);
        upgradeFX.gameObject.SetActive(false);

        EventTriggerListener.Get(btnUpgrade.gameObject).onClick = TryUpgrade;

        // Shows the bare level number, with no prefix.
        txtLevel.text = info.level.ToString();
        txtCost.text = info.upgradeCost.ToString();
        shaUpgrade.enabled = false;
        imgUpgrade.raycastTarget = false;
        imgUpgrade.transform.localPosition = new Vector4(0, 0, 0, 0);
    }

    //清除界面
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
        arrow = null;
        txtLevel = null;
        btnUpgrade = null;
        txtCost = null;
    }

    //响应升级按钮，尝试升级
    private void TryUpgrade()
    {
        AudioMgr.PlayAudio("default_click");
        // Gold equal to the cost passes: with 100 gold and a cost of 100, the upgrade goes ahead
        // and leaves 0.
        if (CurrencyMgr.Instance.Gold < info.upgradeCost)
        {
            FSGameTip.GetInstance().ShowTip(MsgType.NoMoney);
            return;
        }
        // The charge uses upgradeCost as read before Upgrade runs.
        CurrencyMgr.Instance.Gold -= info.upgradeCost;
        info.Upgrade();
        // Mission progress is keyed by info's position in the factory's InfoList, looked up after
        // Upgrade has run.
        MissionMgr.Instance.CheckAddMissionRate(MissionType.UpgradeLine, GameMgr.Instance.factoryInfo.InfoList.IndexOf(info));
        Refresh();
    }

    //刷新升级费用
    public void Refresh()
    {
        // Clear nulls txtCost and txtLevel along with info, so these guards keep Refresh from
        // reading info after Clear.
        if (txtCost != null)
            txtCost.text = info.upgradeCost.ToString();

        if (txtLevel != null)
            txtLevel.text = info.level.ToString();
    }

}
