using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits next to an Animator: its clips' animation events call OnAnimEvent with the event name, which
/// runs the action registered under that name.
/// </summary>
public class AnimEventMgr : MonoBehaviour
{
    // Made on first use, so a clone never shares its prefab's table.
    private Dictionary<string, Action> eventDic;

    public void AddAnimEvent(string eventName, Action action)
    {
        if (eventDic == null)
        {
            eventDic = new Dictionary<string, Action>();
        }
        eventDic[eventName] = action;
    }

    public void OnAnimEvent(string eventName)
    {
        Action action;
        if (eventDic != null && eventDic.TryGetValue(eventName, out action))
        {
            action();
        }
    }
}
