using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window framework: one instance per window type. The first Open loads the layout "UI/&lt;type name&gt;"
/// under the UI root and runs InitCtrl; every Open runs InitMsg, OnPreOpen and OnOpen. Close ends the
/// registrations made through RegisterMsg, runs ClearMsg and OnClose, and hides the layout. Open and Close
/// do this themselves, because some windows override the hooks without calling base.
/// </summary>
public abstract class BaseWindowWrapper<T> where T : BaseWindowWrapper<T>, new()
{
    private static T instance;

    private readonly List<KeyValuePair<object, BroadcastCallBack>> msgList = new List<KeyValuePair<object, BroadcastCallBack>>();

    protected Transform transform;

    protected UIEffectCtrl effectCtrl = new UIEffectCtrl();

    public bool IsOpen { get; private set; }

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }

    public void Open()
    {
        // A layout destroyed with its scene is loaded again.
        if (transform == null)
        {
            Close();
            transform = Object.Instantiate(Resources.Load<GameObject>("UI/" + typeof(T).Name), UICtrl.Root).transform;
            transform.name = typeof(T).Name;
            InitCtrl();
        }
        else if (IsOpen)
        {
            return;
        }
        IsOpen = true;
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        InitMsg();
        OnPreOpen();
        OnOpen();
    }

    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
        IsOpen = false;
        for (int i = 0; i < msgList.Count; i++)
        {
            MsgCenter.RemoveMsg(msgList[i].Key, msgList[i].Value);
        }
        msgList.Clear();
        ClearMsg();
        OnClose();
        if (transform != null)
        {
            transform.gameObject.SetActive(false);
        }
    }

    protected void RegisterMsg(object key, BroadcastCallBack callBack)
    {
        MsgCenter.AddMsg(key, callBack);
        msgList.Add(new KeyValuePair<object, BroadcastCallBack>(key, callBack));
    }

    protected virtual void InitCtrl()
    {
    }

    protected virtual void OnPreOpen()
    {
    }

    protected virtual void OnOpen()
    {
    }

    protected virtual void OnClose()
    {
    }

    protected virtual void InitMsg()
    {
    }

    protected virtual void ClearMsg()
    {
    }
}
