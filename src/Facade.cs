/// <summary>
/// Manager-side names of the message center.
/// </summary>
public static class Facade
{
    public static void RegisterView(int id, BroadcastCallBack callBack)
    {
        MsgCenter.AddMsg(id, callBack);
    }

    public static void RemoveView(int id, BroadcastCallBack callBack)
    {
        MsgCenter.RemoveMsg(id, callBack);
    }

    /// <summary>
    /// With no extra arguments, handlers receive an empty array here, whereas EventMgr.Fire sends
    /// null, though both go through the same message center.
    /// </summary>
    public static void SendNotification(int id, params object[] _objs)
    {
        MsgCenter.SendMsg(id, _objs);
    }
}
