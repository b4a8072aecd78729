/*
 * Drives one factory unlock item for a FactoryInfo. SetData finds the unlock button and cost label
 * under the item, routes clicks to TryUnlock and shows the next floor's upgrade cost. TryUnlock
 * charges gold and unlocks that floor. Clear detaches the handler, hides the item and drops the
 * references.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工厂解锁界面显示
/// </summary>
public class FactoryLockUI
{
    private GameObject itemGO;          //界面
    private FactoryInfo info;
    private Button btnUnlock;           //解锁按钮
    private Text txtCost;               //花费
    private Image imgUnlock;            //解锁按钮背景
    private Shadow shaUnlock;           //解锁按钮阴影
    private float startZ;

    //设置展示信息
    public void SetData(GameObject _itemGO, FactoryInfo _info)
    {
        this.itemGO = _itemGO;
        this.info = _info;

        itemGO.SetActive(true);
        txtCost = this.itemGO.transform.Find("Unlock/Cost").GetComponent<Text>();
        btnUnlock = this.itemGO.transform.Find("Unlock").GetComponent<Button>();
        imgUnlock = this.itemGO.transform.Find("Unlock").GetComponent<Image>();
        shaUnlock = this.itemGO.transform.Find("Unlock").GetComponent<Shadow>();

        EventTriggerListener.Get(btnUnlock.gameObject).onClick = TryUnlock;
        // The cost shown is GetNextFloor().upgradeCost, the same expression TryUnlock charges.
        txtCost.text = info.GetNextFloor().upgradeCost.ToString();
        shaUnlock.enabled = false;
        imgUnlock.raycastTarget = false;
        imgUnlock.transform.localPosition = new Vector3(0, 0, 0);
    }

    //关闭展示信息，初始化数据
    public void Clear()
    {
        if (btnUnlock != null)
        {
            EventTriggerListener.Get(btnUnlock.gameObject).onClick = null;
        }

        if (itemGO != null)
        {
            itemGO.SetActive(false);
        }

        itemGO = null;
        info = null;
        btnUnlock = null;
        txtCost = null;
    }

    //尝试解锁工厂
    private void TryUnlock()
    {
        // If CheckCanBuy fails, the NoMoney tip is shown and nothing changes.
        if (!info.CheckCanBuy())
        {
            FSGameTip.GetInstance().ShowTip(MsgType.NoMoney);
            return;
        }
        // The unlock hands this item on to the next floor, so nothing of it is read afterwards.
        CurrencyMgr.Instance.Gold -= info.GetNextFloor().upgradeCost;
        info.UnlockFloor(info.GetUnlockCount());
    }

    //刷新信息
    public void Refresh()
    {
        // Clear nulls txtCost and info together, so this guard also keeps info from being read
        // after Clear.
        if (txtCost != null)
            txtCost.text = info.GetNextFloor().upgradeCost.ToString();
    }

    //获取按钮坐标
    public Transform GetLockUIBtnPoint()
    {
        // This only works between SetData and Clear; after Clear btnUnlock is null and this
        // throws.
        return btnUnlock.transform;
    }
}
