using LorraVia.Bundles.Internal;

/// <summary>
/// Staff-side names of the message center. Fire sends no arguments (a null array).
/// </summary>
public class EventMgr : Singleton<EventMgr>
{
    public void AddListener(int id, BroadcastCallBack callBack)
    {
        MsgCenter.AddMsg(id, callBack);
    }

    public void RemoveListener(int id, BroadcastCallBack callBack)
    {
        MsgCenter.RemoveMsg(id, callBack);
    }

    public void Fire(int id)
    {
        MsgCenter.SendMsg(id, null);
    }
}
