/*
 * Drives one waiter upgrade item for a RestaurantInfo. SetData finds the level label, upgrade
 * button, cost label, arrow and particle effect. It shows waiterlevel as "LV." plus the number and
 * waitupgradecost as the cost, and hides the arrow and effect. TryUpgrade charges gold, calls
 * UpgradeWaiter, refreshes the labels and plays the effect. Clear detaches the handler, hides the
 * item and drops the references.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaiterUI
{
    private GameObject itemGO;              //界面
    private RestaurantInfo info;
    private Button btnUpgrade;              //侍者升级按钮
    private Text txtLevel;                  //显示等级
    private Text txtCost;                   //升级费用
    private GameObject arrow;               //升级提示箭头
    private Image imgUpgrade;               //升级按钮背景
    private Shadow shaUpgrade;              //升级按钮阴影
    private ParticleSystem upgradeFX;       //升级特效

    //设置数据显示
    public void SetData(GameObject _itemGO, RestaurantInfo _info)
    {
        this.itemGO = _itemGO;
        this.info = _info;

        itemGO.SetActive(true);
        txtLevel = this.itemGO.transform.Find("Icon/Level").GetComponent<Text>();
        btnUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Button>();
        txtCost = this.itemGO.transform.Find("Upgrade/Cost").GetComponent<Text>();
        arrow = this.itemGO.transform.Find("Arrow").gameObject;
        upgradeFX = itemGO.transform.Find("UpgradeFx").GetComponent<ParticleSystem>();
        imgUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Image>();
        shaUpgrade = this.itemGO.transform.Find("Upgrade").GetComponent<Shadow>();

        EventTriggerListener.Get(btnUpgrade.gameObject).onClick = TryUpgrade;
        txtLevel.text = "LV." + info.waiterlevel.ToString();
        txtCost.text = info.waitupgradecost.ToString();

        txtLevel.color = new Color(199 / 255f, 178 / 255f, 153 / 255f, 1);
        arrow.SetActive(false);
        upgradeFX.gameObject.SetActive(false);

        shaUpgrade.enabled = false;
        imgUpgrade.raycastTarget = false;
        // The Vector4 converts implicitly to Vector3, so this resets the button to its parent's
        // origin.
        imgUpgrade.transform.localPosition = new Vector4(0, 0, 0, 0);
    }

    //尝试升级侍者
    private void TryUpgrade()
    {
        // Gold below waitupgradecost shows the NoMoney tip and changes nothing; an equal amount
        // passes.
        if (CurrencyMgr.Instance.Gold < info.waitupgradecost)
        {
            FSGameTip.GetInstance().ShowTip(MsgType.NoMoney);
            return;
        }
        CurrencyMgr.Instance.Gold -= info.waitupgradecost;
        info.UpgradeWaiter();
        Refresh();
        // The effect object stays active after it plays, and only the next SetData hides it again.
        upgradeFX.gameObject.SetActive(true);
        upgradeFX.Play();
    }

    //关闭信息界面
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

    //刷新界面信息
    public void Refresh()
    {
        // Both guards rely on Clear nulling the labels along with info, so Refresh after Clear
        // reads nothing.
        if (txtLevel != null)
            txtLevel.text = "LV." + info.waiterlevel.ToString();

        if (txtCost != null)
            txtCost.text = info.waitupgradecost.ToString();
    }

}
