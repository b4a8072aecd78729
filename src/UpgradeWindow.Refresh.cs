/*
 * Switches the upgrade window to one tab. It shows that tab's root and hides the other, and shows
 * the lock image while the current world's restaurant is closed. It builds the tab's rows the
 * first time the tab is shown, sets each row's ad button, then refreshes that tab's data.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class UpgradeWindow
{
    /// <summary>
    /// Shows the tab of this type. Its rows are made on first use, one per upgrade of the type.
    /// </summary>
    private void Refresh(UsingType type)
    {
        curType = type;
        workerRoot.gameObject.SetActive(type == UsingType.Worker);
        waiterRoot.gameObject.SetActive(type == UsingType.Waiter);
        imgLock.SetActive(!RestaurantMgr.Instance.GetCurLayerEnable(UsingType.Waiter));

        List<UpgradeView> viewList = type == UsingType.Worker ? workerViewList : waiterViewList;
        // An empty list means the rows were never made, so each tab is filled only once. A type
        // with no upgrades keeps an empty list, so the loop runs again on every call.
        if (viewList.Count == 0)
        {
            foreach (UpgradeInfo info in UpgradeMgr.Instance.GetInfoList(type))
            {
                GameObject go = PoolMgr.GetUI("UpgradeView");
                go.transform.SetParent(type == UsingType.Worker ? workerRoot : waiterRoot, false);
                go.name = info.refUpgrade.Index.ToString();
                viewList.Add(new UpgradeView(go, info));
            }
        }
        for (int i = 0; i < viewList.Count; i++)
            viewList[i].EnableAD(canAD);

        if (type == UsingType.Worker)
            RefreshWorker();
        else
            RefreshWaiter();
    }
}
