using DG.Tweening;
using UnityEngine;

/// <summary>
/// Remembers where its object sits at start and puts it back on Clear, after a finish tween moved,
/// turned or shrank it.
/// </summary>
public class OffsetTool : MonoBehaviour
{
    private Vector3 startPos;
    private Quaternion startRot;
    private Vector3 startScale;

    private void Awake()
    {
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        startScale = transform.localScale;
    }

    public void Clear()
    {
        transform.DOKill(false);
        transform.localPosition = startPos;
        transform.localRotation = startRot;
        transform.localScale = startScale;
    }
}
