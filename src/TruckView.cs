using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds one TruckInfo to its scene object and buttons.
/// </summary>
public class TruckView
{
    private GameObject itemGO;
    private TruckInfo info;  //info
    private GameObject lockGO;  //未解锁
    private GameObject unlockGO;  //解锁
    private Transform modelRoot;  //模型父物体
    private Text txtCost;  //解锁花费
    private Button btnUnlock;  //解锁按钮
    /// <summary>
    /// Plain z values rather than Transforms, so the truck moves along z only.
    /// </summary>
    private float outZ;  //出发点
    private float waitZ;  //等待点
    /// <summary>
    /// Point where workers hand over goods.
    /// </summary>
    private Transform submitPoint;  //投递点
    private Button btnUpgrade;  //升级按钮
    /// <summary>
    /// Seconds of each leg of a trip, out and back.
    /// </summary>
    private const float MOVE_TIME = 2f;

    public void SetData(GameObject _itemGO, TruckInfo _info)
    {
        itemGO = _itemGO;
        info = _info;
        lockGO = itemGO.transform.Find("Lock").gameObject;
        unlockGO = itemGO.transform.Find("Unlock").gameObject;
        modelRoot = itemGO.transform.Find("Unlock/ModelRoot");
        txtCost = itemGO.transform.Find("Lock/BtnUnlock/Cost").GetComponent<Text>();
        btnUnlock = itemGO.transform.Find("Lock/BtnUnlock").GetComponent<Button>();
        btnUpgrade = itemGO.transform.Find("Unlock/BtnUpgrade").GetComponent<Button>();
        submitPoint = itemGO.transform.Find("SubmitPoint");
        outZ = itemGO.transform.Find("Unlock/OutPoint").localPosition.z;
        waitZ = itemGO.transform.Find("Unlock/WaitPoint").localPosition.z;

        info.unlockAction += Unlock;
        info.refreshAction += Refresh;
        info.moveAction += MoveOut;
        btnUnlock.onClick.AddListener(OnUnlockClick);
        btnUpgrade.onClick.AddListener(OnUpgradeClick);
        InitView();
    }

    /// <summary>
    /// Drops the truck's listeners and the button listeners, and stops a trip under way.
    /// </summary>
    public void Clear()
    {
        info.Clear();
        btnUnlock.onClick.RemoveAllListeners();
        btnUpgrade.onClick.RemoveAllListeners();
        modelRoot.DOKill();
    }

    private void OnUnlockClick()
    {
        if (info.CheckCanUnlock())
        {
            info.Unlock();
        }
        else
        {
            FSGameTip.GetInstance().ShowTip(MsgType.NoMoney);
        }
    }

    private void OnUpgradeClick()
    {
        // The window registers for ClickUpgrade when it opens, so it opens first.
        TruckWindow.GetInstance().Open();
        MsgCenter.SendMsg(FSMsgType.ClickUpgrade, info);
    }

    private void InitView()
    {
        lockGO.SetActive(info.State == UnlockState.Lock);
        unlockGO.SetActive(info.State == UnlockState.Unlock);
        Vector3 pos = modelRoot.localPosition;
        modelRoot.localPosition = new Vector3(pos.x, pos.y, waitZ);
        Refresh();
    }

    private void Refresh()
    {
        txtCost.text = info.GetUnlockCost().ToString();
    }

    public void Unlock()
    {
        lockGO.SetActive(false);
        unlockGO.SetActive(true);
    }

    /// <summary>
    /// Full: the truck drives out to outZ, is emptied there, and comes back to wait at waitZ.
    /// </summary>
    public void MoveOut()
    {
        info.SetCanSubmit(false);
        modelRoot.DOLocalMoveZ(outZ, MOVE_TIME).OnComplete(() =>
        {
            info.ClearCapacity();
            modelRoot.DOLocalMoveZ(waitZ, MOVE_TIME).OnComplete(info.SetToWait);
        });
    }

    public Transform GetSubmitPoint()
    {
        return submitPoint;
    }
}
