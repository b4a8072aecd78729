/*
 * Drives one restaurant unlock item for a RestaurantInfo. SetData finds the unlock button and cost
 * label, routes clicks to TryUnlock and shows info.unlock as the cost. TryUnlock charges that
 * gold, unlocks the restaurant and then clears this item. Clear detaches the handler, hides the
 * item and drops the references.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 店面解锁界面显示
/// </summary>
public class RestaurantLockUI
{
    private GameObject itemGO;              //界面
    private RestaurantInfo info;
    private Button btnUnlock;               //解锁按钮
    private Text txtCost;                   //花费
    private Image imgUnlock;                //解锁按钮背景
    private Shadow shaUnlock;               //解锁阴影

    //设置数据
    public void SetData(GameObject _itemGO, RestaurantInfo _info)
    {
        this.itemGO = _itemGO;
        this.info = _info;

        itemGO.SetActive(true);
        txtCost = this.itemGO.transform.Find("Unlock/Cost").GetComponent<Text>();
        btnUnlock = this.itemGO.transform.Find("Unlock").GetComponent<Button>();
        imgUnlock = this.itemGO.transform.Find("Unlock").GetComponent<Image>();
        shaUnlock = this.itemGO.transform.Find("Unlock").GetComponent<Shadow>();

        EventTriggerListener.Get(btnUnlock.gameObject).onClick = TryUnlock;
        txtCost.text = info.unlock.ToString();
        shaUnlock.enabled = false;
        imgUnlock.raycastTarget = false;
        imgUnlock.transform.localPosition = new Vector4(0, 0, 0, 0);
    }

    //关闭界面
    public void Clear()
    {
        //移除按钮监听
        if (btnUnlock != null)
        {
            EventTriggerListener.Get(btnUnlock.gameObject).onClick = null;
        }

        //关闭界面
        if (itemGO != null)
        {
            itemGO.SetActive(false);
        }

        //数据清空
        itemGO = null;
        info = null;
        btnUnlock = null;
        txtCost = null;
    }

    //响应解锁按钮，尝试解锁
    private void TryUnlock()
    {
        // Gold is checked before the factory condition, so a player who fails both sees only the
        // NoMoney tip. Gold equal to the cost passes and leaves 0.
        if (CurrencyMgr.Instance.Gold < info.unlock)
        {
            FSGameTip.GetInstance().ShowTip(MsgType.NoMoney);
            return;
        }
        if (!GameMgr.Instance.factoryInfo.CheckRestaurantCanUnlock())
        {
            FSGameTip.GetInstance().ShowTip(MsgType.NotUnlockRestaurant);
            return;
        }
        CurrencyMgr.Instance.Gold -= info.unlock;
        info.Unlock();
        // Clearing here hides the item and nulls info and txtCost, so a later Refresh does nothing
        // until SetData binds the item again.
        Clear();
    }

    //刷新解锁费用
    public void Refresh()
    {
        if (txtCost != null)
            txtCost.text = info.unlock.ToString();
    }

}
