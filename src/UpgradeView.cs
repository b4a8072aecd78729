/*
 * Binds one upgrade row of the UI to an UpgradeInfo. The constructor finds the row's child widgets
 * and wires the upgrade and ad buttons, and Refresh redraws the icon, texts, level fill, cost and
 * button colours from the info. A paid upgrade spends gold and then calls Upgrade(false), while a
 * watched ad calls Upgrade(true) at no cost. Both paths end with Refresh, so the row shows the new
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级视图
/// </summary>
public class UpgradeView
{
    /// <summary>
    /// 视图项
    /// </summary>
    private GameObject itemGO;

    /// <summary>
    /// 升级数据
    /// </summary>
    private UpgradeInfo info;

    /// <summary>
    /// 图标
    /// </summary>
    private Image imgIcon;

    /// <summary>
    /// 标题
    /// </summary>
    private Text txtTitle;

    /// <summary>
    /// 描述
    /// </summary>
    private Text txtDesc;

    /// <summary>
    /// 升级按钮
    /// </summary>
    private Button btnUpgrade;

    /// <summary>
    /// 看AD按钮
    /// </summary>
    private Button btnAD;

    /// <summary>
    /// 花费
    /// </summary>
    private Text txtCost;

    /// <summary>
    /// 等级
    /// </summary>
    private Text txtLevel;

    /// <summary>
    /// 进度填充
    /// </summary>
    private Image imgFill;

    /// <summary>
    /// 数值
    /// </summary>
    private Text txtValue;

    /// <summary>
    /// 箭头
    /// </summary>
    private Image imgValue;

    /// <summary>
    /// 升级按钮背景
    /// </summary>
    private Image imgUpgrade;

    /// <summary>
    /// 升级按钮阴影
    /// </summary>
    private Shadow shaUpgrade;

    public UpgradeView(GameObject itemGO, UpgradeInfo info)
    {
        this.itemGO = itemGO;
        this.info = info;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Each path is looked up by name under the row; a missing child makes Find return null,
        // and the GetComponent call then throws.
        imgIcon = itemGO.transform.Find("Icon").GetComponent<Image>();
        txtTitle = itemGO.transform.Find("Title").GetComponent<Text>();
        txtDesc = itemGO.transform.Find("Desc").GetComponent<Text>();
        btnUpgrade = itemGO.transform.Find("BtnUpgrade").GetComponent<Button>();
        imgUpgrade = btnUpgrade.GetComponent<Image>();
        shaUpgrade = btnUpgrade.GetComponent<Shadow>();
        txtCost = btnUpgrade.transform.Find("Cost").GetComponent<Text>();
        btnAD = itemGO.transform.Find("BtnAD").GetComponent<Button>();
        txtLevel = itemGO.transform.Find("Level").GetComponent<Text>();
        imgFill = itemGO.transform.Find("Fill").GetComponent<Image>();
        txtValue = itemGO.transform.Find("Value").GetComponent<Text>();
        imgValue = itemGO.transform.Find("Value/Arrow").GetComponent<Image>();
        // A pooled row may still carry the listeners of its previous view.
        btnUpgrade.onClick.RemoveAllListeners();
        btnUpgrade.onClick.AddListener(TryUpgrade);
        btnAD.onClick.RemoveAllListeners();
        btnAD.onClick.AddListener(OnADClick);
    }

    /// <summary>
    /// 启用AD
    /// </summary>
    public void EnableAD(bool enable)
    {
        // CheckMax is true only below the level cap, so the ad button stays hidden on a maxed
        // upgrade even when enabled.
        btnAD.gameObject.SetActive(enable && info.CheckMax());
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        imgIcon.sprite = ResCenter.GetSprite(info.refUpgrade.Icon, false);
        txtTitle.text = info.refUpgrade.Desc;
        txtDesc.text = info.refUpgrade.UpgradeType.ToString();
        txtLevel.text = "Lv" + info.Level;
        imgFill.fillAmount = info.GetPercent();
        txtValue.text = info.GetValue().ToString();
        // 满级后隐藏升级按钮和箭头
        imgValue.gameObject.SetActive(info.CheckMax());
        btnUpgrade.gameObject.SetActive(info.CheckMax());
        // Cost is FirstCost times CostGrowth to the power of Level, shown without decimals: 10 and
        // 1.2 at level 2 give 14.4, shown as 14.
        txtCost.text = info.GetCost().ToString("0");
        bool _can = info.CheckCanUpgrade();
        // The colours follow the same money-and-cap test that TryUpgrade uses, so a greyed button
        // gives a tip instead of an upgrade.
        imgUpgrade.color = KTools.HexToColor(_can ? ColorMgr.UPGRADE_IMG_ENABLE : ColorMgr.IMG_DISABLE);
        shaUpgrade.effectColor = KTools.HexToColor(_can ? ColorMgr.UPGRADE_SHA_ENABLE : ColorMgr.SHA_DISABLE);
    }

    /// <summary>
    /// 尝试升级
    /// </summary>
    private void TryUpgrade()
    {
        if (!info.CheckCanUpgrade())
        {
            // If the check fails while CheckMax is still true, the cap is not reached and the
            // cause is money; otherwise the level is maxed.
            FSGameTip.GetInstance().ShowTip(info.CheckMax() ? MsgType.NoMoney : MsgType.LevelMax);
            return;
        }
        // Cost is read before Upgrade raises Level, so the price paid is the one shown on the
        // button.
        CurrencyMgr.Instance.Gold -= info.GetCost();
        info.Upgrade(false);
        AudioMgr.PlayAudio("UpgradeOK");
        MsgCenter.SendMsg(FSMsgType.UpgradeSucc);
        Refresh();
    }

    /// <summary>
    /// AD按钮点击
    /// </summary>
    private void OnADClick()
    {
        // SuccessAD is passed as the reward callback; the upgrade happens there, not here.
        AdMgr.Instance.ShowReward(AdPosDefine.UPGRADE, SuccessAD);
    }

    /// <summary>
    /// AD观看成功
    /// </summary>
    private void SuccessAD()
    {
        // No gold is taken here, and true marks the upgrade as free for the logging inside
        // Upgrade.
        info.Upgrade(true);
        MsgCenter.SendMsg(MsgDefine.UPGRADE_AD_USED);
        Refresh();
    }

    /// <summary>
    /// 获取按钮提示点
    /// </summary>
    public Transform GetBtnPoint()
    {
        return btnUpgrade.transform;
    }
}
