/// <summary>
/// Panel-side names of the message center.
/// </summary>
public static class NotificationMgr
{
    public static void AddListener(int id, BroadcastCallBack callBack)
    {
        MsgCenter.AddMsg(id, callBack);
    }

    public static void RemoveListener(int id, BroadcastCallBack callBack)
    {
        MsgCenter.RemoveMsg(id, callBack);
    }
}
