/*
 * Runs a machine step for a production item. Update accumulates time, and once isWork is set and
 * countTimer reaches duration, Hit stops the "work" animation. Hit then moves each item tagged
 * "Machine_Item_In" onto targetProduction with a jump, a scale and a spin, and calls Sell on it.
 * targetProduction has to be set, for example by ChangeProduction, before Hit runs.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public partial class MachineProxy : MonoBehaviour
{
    private float countTimer;

    private float duration;

    private bool isWork;

    private ProductionProxy targetProduction;

    private Animator anim;

    private AnimEventMgr eventMgr;

    private MachiningType type;

    private Transform foodRank;

    private Transform hitPoint;

    private void Awake()
    {
        this.anim = base.GetComponentInChildren<Animator>();
        this.eventMgr = this.anim.gameObject.AddComponent<AnimEventMgr>();
    }

    public void Clear()
    {
        foreach (Transform transform in this.foodRank)
        {
            Object.Destroy(transform.gameObject);
        }
        // Destroy only takes effect at the end of the frame, so detaching keeps childCount from
        // still counting the doomed children during this frame.
        this.foodRank.DetachChildren();
    }

    public void SetType(MachiningType _type)
    {
        this.type = _type;
    }

    public void Create()
    {
        if (this.anim != null)
        {
            this.anim.SetBool("work", false);
        }
        this.InitFood();
    }

    private void Update()
    {
        // The timer keeps growing even while isWork is false; within this code only Hit resets it.
        this.countTimer += Time.deltaTime;
        if (this.isWork && this.countTimer >= this.duration)
        {
            this.Hit();
        }
    }

    private void Hit()
    {
        this.countTimer = 0f;
        this.isWork = false;
        if (this.anim != null)
        {
            this.anim.SetBool("work", false);
        }
        this.TakeProduction();
        this.targetProduction.Sell();
    }

    private void TakeProduction()
    {
        // Passing true also collects inactive objects, so hidden tagged items are moved as well.
        Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>(true);
        foreach (Transform transform in componentsInChildren)
        {
            if (transform.tag == "Machine_Item_In")
            {
                transform.parent = this.targetProduction.transform;
                // These tweens run together: the jump lasts 0.594 seconds, while the scale and the
                // spin last 0.8 seconds.
                transform.DOLocalJump(ItemProxy.OutPlace, ItemProxy.OutForce, 1, 0.594f, false);
                transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.8f);
                transform.DOLocalRotate(new Vector3(0f, 360f, 0f), 0.8f, RotateMode.LocalAxisAdd);
            }
        }
    }

    private void ChangeProduction()
    {
        // With no children, targetProduction keeps its previous value.
        if (this.foodRank.childCount > 0)
        {
            ProductionProxy target = this.foodRank.GetChild(0).GetComponent<ProductionProxy>();
            target.transform.DOLocalJump(new Vector3(4.49f, 2.5f, -5.5f), 3f, 1, 0.6f, false);
            this.targetProduction = target;
        }
    }

    private void PutProduction()
    {
        // The children are copied to an array first so that the list being walked is fixed.
        foreach (Transform transform in this.foodRank.Cast<Transform>().ToArray<Transform>())
        {
            Transform[] componentsInChildren = transform.GetComponentsInChildren<Transform>(true);
            foreach (Transform transform2 in componentsInChildren)
            {
                // Every transform whose tag differs from the target's is reset in this pass and
                // destroyed in the next one, so all resets finish before any destruction.
                if (transform2.tag != this.targetProduction.transform.tag)
                {
                    transform2.localScale = new Vector3(1f, 1f, 1f);
                    transform2.position = new Vector3(1f, 1f, 1f);
                    PencilProxy component = transform2.GetComponent<PencilProxy>();
                    if (component != null)
                    {
                        component.pencilParticle.playOnAwake = false;
                    }
                }
            }
        }
        foreach (Transform transform3 in this.foodRank.Cast<Transform>().ToArray<Transform>())
        {
            Transform[] componentsInChildren2 = transform3.GetComponentsInChildren<Transform>(true);
            foreach (Transform transform4 in componentsInChildren2)
            {
                if (transform4.tag != this.targetProduction.transform.tag)
                {
                    Object.Destroy(transform4.gameObject);
                }
            }
        }
    }

    public void RefreshAnimSpeed()
    {
        if (this.anim != null)
        {
            // The speed is 1/duration truncated to thousandths. For example, a duration of 3 gives
            // 333, so speed becomes 0.333, and a one-second clip then takes about 3 seconds.
            int speedMilli = (int)(1f / this.duration * 1000f);
            this.anim.speed = speedMilli / 1000f;
        }
    }
}
