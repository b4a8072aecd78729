using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward icons flying across the UI: a stream of icons from a start point (spread over a rect) to a
/// target, each removed on arrival.
/// </summary>
public class FlyDoTweenEffect
{
    private const int COUNT = 8;

    private const float DURATION = 0.6f;

    private const float INTERVAL = 0.05f;

    /// <summary>
    /// Flies the icons from start to end. ignoreTimeScale keeps it running while the game is paused.
    /// callerMoves: the caller moves its own icon in onUpdate(t), so no icons are made here. fromWorld:
    /// start is a world position, put on the screen through the main camera. When the flight is over,
    /// onArrive and then onComplete run.
    /// </summary>
    public void Fly(Vector3 start, Vector3 end, Rect rect, Action onArrive, bool ignoreTimeScale, bool callerMoves,
        Action<float> onUpdate, Action onComplete, bool fromWorld, string iconStr)
    {
        if (fromWorld)
        {
            start = Camera.main.WorldToScreenPoint(start);
        }
        float time = DURATION;
        for (int i = 0; !callerMoves && i < COUNT; i++)
        {
            Image icon = new GameObject(iconStr, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            icon.sprite = ResCenter.GetSprite(iconStr, false);
            icon.transform.SetParent(UICtrl.Root, false);
            icon.transform.position = start + new Vector3(UnityEngine.Random.Range(rect.xMin, rect.xMax), UnityEngine.Random.Range(rect.yMin, rect.yMax), 0f);
            time = DURATION + i * INTERVAL;
            icon.transform.DOMove(end, DURATION).SetDelay(i * INTERVAL).SetEase(Ease.InQuad).SetUpdate(ignoreTimeScale)
                .OnComplete(() => UnityEngine.Object.Destroy(icon.gameObject));
        }
        DOTween.To(t =>
        {
            if (onUpdate != null)
            {
                onUpdate(t);
            }
        }, 0f, 1f, time).SetUpdate(ignoreTimeScale).OnComplete(() =>
        {
            if (onArrive != null)
            {
                onArrive();
            }
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// Icons of one kind fly from one point to another.
    /// </summary>
    public void FlyByType(Vector3 from, Vector3 to, string iconStr)
    {
        Fly(from, to, default(Rect), null, true, false, null, null, false, iconStr);
    }
}
