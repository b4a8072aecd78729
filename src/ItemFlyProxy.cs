/*
 * Spawns image icons under this object that fly from a world position toward a worker, a waiter or
 * a table spot. Each icon is moved by a DOTween float tween from 0 to 1 over 0.6 seconds and is
 * destroyed when that tween completes. Because the end point is read again on every tween step, an
 * icon keeps following a target that moves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemFlyProxy : MonoBehaviour
{
    public void FlyTo(Vector3 startPos, WorkerProxy target, int count)
    {
        // One icon is spawned per unit of count, and all of them start together on the same path,
        // so they overlap; a count of zero or less spawns nothing.
        for (int i = 0; i < count; i = i + 1)
        {
            Transform transform = Object.Instantiate<GameObject>(GlobalData.commonFlyObj).transform;
            transform.parent = base.transform;
            transform.position = startPos;
            transform.GetComponent<Image>().sprite = ResCenter.GetSprite(target.goodsImage, false);
            DOTween.To(delegate(float value)
            {
                // If the target has been destroyed, Unity's null check fails, so the icon stops
                // where it is but is still destroyed on completion.
                if (target != null)
                {
                    // The end point is 3 units above the target's fly point; at value 0.5 the icon
                    // sits halfway between startPos and that point.
                    transform.position = Vector3.Lerp(startPos, target.GetFlyPoint().position + new Vector3(0f, 3f, 0f), value);
                }
            }, 0f, 1f, 0.6f).OnComplete(delegate()
            {
                Object.Destroy(transform.gameObject);
            });
        }
    }

    public void FlyTo(Vector3 startPos, WaiterProxy target, int count)
    {
        for (int i = 0; i < count; i = i + 1)
        {
            Transform transform = Object.Instantiate<GameObject>(GlobalData.commonFlyObj).transform;
            transform.parent = base.transform;
            transform.position = startPos;
            transform.GetComponent<Image>().sprite = ResCenter.GetSprite(target.goodsImage, false);
            DOTween.To(delegate(float value)
            {
                if (target != null)
                {
                    transform.position = Vector3.Lerp(startPos, target.GetFlyPoint().position + new Vector3(0f, 3f, 0f), value);
                }
            }, 0f, 1f, 0.6f).OnComplete(delegate()
            {
                Object.Destroy(transform.gameObject);
            });
        }
    }

    public void FlyToTable(Vector3 startPos, Transform finishPoint, CustomerProxy targetCustomer)
    {
        Transform transform = Object.Instantiate<GameObject>(GlobalData.commonFlyObj).transform;
        transform.parent = base.transform;
        transform.position = startPos;
        transform.GetComponent<Image>().sprite = ResCenter.GetSprite(targetCustomer.needItemSprite, false);
        DOTween.To(delegate(float value)
        {
            // The icon only moves while the customer exists and still has a child transform;
            // otherwise it freezes in place until the tween ends.
            if (targetCustomer != null && targetCustomer.transform.childCount > 0)
            {
                transform.position = Vector3.Lerp(startPos, finishPoint.position + new Vector3(0f, 1.5f, 0f), value);
            }
        }, 0f, 1f, 0.6f).OnComplete(delegate()
        {
            // On arrival, the table spot's Image takes over the carried sprite before the icon is
            // removed.
            finishPoint.GetComponent<Image>().sprite = transform.GetComponent<Image>().sprite;
            Object.Destroy(transform.gameObject);
        });
    }
}
