using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world list: one WorldItemUI row per RefWorld row. Tapping an unlocked world switches to it.
/// </summary>
public class WorldWindow : BaseWindowWrapper<WorldWindow>
{
    protected override void InitCtrl()
    {
        transform.Find("Root/BtnClose").GetComponent<Button>().onClick.AddListener(Close);
        foreach (RefWorld refWorld in RefWorld.cacheMap.Values)
        {
            GameObject go = PoolMgr.GetUI("WorldItem");
            go.transform.SetParent(transform.Find("Root/Content"), false);
            go.name = refWorld.Index.ToString();
            new WorldItemUI().SetData(go, new WorldInfo(refWorld));
        }
    }

    protected override void InitMsg()
    {
        RegisterMsg("WorldItem_Click", OnWorldClick);
    }

    private void OnWorldClick(object[] _objs)
    {
        Close();
        GameMgr.Instance.ChangeWorld((int)_objs[0]);
    }
}
