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

    public void SetData(GameObject _itemGO, TruckInfo _info)
    {
    }

    public void Clear()
    {
    }

    private void OnUnlockClick()
    {
    }

    private void OnUpgradeClick()
    {
    }

    private void InitView()
    {
    }

    private void Refresh()
    {
    }

    public void Unlock()
    {
    }

    public void MoveOut()
    {
    }

    public Transform GetSubmitPoint()
    {
        return default;
    }
}
