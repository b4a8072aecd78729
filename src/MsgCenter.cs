using System.Collections.Generic;

/// <summary>
/// The game's one message center. Handlers are keyed by the id object: a string, an int (MsgDefine)
/// or an enum value, so a sender and its listeners must use the same id type.
/// </summary>
public static class MsgCenter
{
    private static readonly Dictionary<object, BroadcastCallBack> handlerDic = new Dictionary<object, BroadcastCallBack>();

    public static void AddMsg(object key, BroadcastCallBack callBack)
    {
        BroadcastCallBack old;
        handlerDic.TryGetValue(key, out old);
        handlerDic[key] = old + callBack;
    }

    public static void RemoveMsg(object key, BroadcastCallBack callBack)
    {
        BroadcastCallBack old;
        if (handlerDic.TryGetValue(key, out old))
        {
            old -= callBack;
            if (old == null)
            {
                handlerDic.Remove(key);
            }
            else
            {
                handlerDic[key] = old;
            }
        }
    }

    public static void SendMsg(object key, params object[] _objs)
    {
        BroadcastCallBack callBack;
        if (handlerDic.TryGetValue(key, out callBack))
        {
            callBack(_objs);
        }
    }
}
