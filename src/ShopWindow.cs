using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop: one ShopItemView per shop table row, refreshed when the VIP card changes.
/// </summary>
public class ShopWindow : BaseWindowWrapper<ShopWindow>
{
    private readonly List<ShopItemView> viewList = new List<ShopItemView>();

    private readonly List<ShopItemInfo> infoList = new List<ShopItemInfo>();

    protected override void InitCtrl()
    {
        transform.Find("Root/BtnClose").GetComponent<Button>().onClick.AddListener(Close);
        RefManager.Instance.LoadTable(ref ShopItemInfo.cacheMap);
        // A layout loaded again (a new scene) gets new entries.
        viewList.Clear();
        infoList.Clear();
        foreach (ShopItemInfo info in ShopItemInfo.cacheMap.Values)
        {
            GameObject go = PoolMgr.GetUI("ShopItem");
            go.transform.SetParent(transform.Find("Root/Content"), false);
            go.name = info.index.ToString();
            viewList.Add(new ShopItemView(go));
            infoList.Add(info);
        }
    }

    protected override void InitMsg()
    {
        RegisterMsg("VipCardChange", Refresh);
    }

    protected override void OnOpen()
    {
        Refresh(null);
    }

    private void Refresh(object[] _objs)
    {
        for (int i = 0; i < viewList.Count; i++)
        {
            viewList[i].SetData(infoList[i]);
        }
    }
}
