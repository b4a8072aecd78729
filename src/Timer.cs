using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Delayed calls on the tween clock.
/// </summary>
public static class Timer
{
    private static readonly Dictionary<object, Tween> timeOutDic = new Dictionary<object, Tween>();

    /// <summary>
    /// Calls action after delay seconds. A call still pending under the same key is cancelled
    /// first; a null key cancels nothing.
    /// </summary>
    public static void SetTimeOutAndCancel(Action action, float delay, object key)
    {
        Tween old;
        if (key != null && timeOutDic.TryGetValue(key, out old))
        {
            old.Kill(false);
        }
        Tween timeOut = DOTween.Sequence().AppendInterval(delay).AppendCallback(delegate
        {
            if (key != null)
            {
                timeOutDic.Remove(key);
            }
            action();
        });
        if (key != null)
        {
            timeOutDic[key] = timeOut;
        }
    }
}
