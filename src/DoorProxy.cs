using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Tracks Player and NPC objects inside the trigger. The doors open on the first entry and close
/// when the last one leaves.
/// </summary>
public class DoorProxy : MonoBehaviour
{
    public bool isOpen { get; private set; }
    private Transform leftDoor;
    private Transform rightDoor;
    private float openAngle = -110;
    private List<GameObject> inRangeList;

    private void Awake()
    {
        leftDoor = transform.Find("doors/left_door");
        rightDoor = transform.Find("doors/right_door");
        inRangeList = new List<GameObject>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // The Contains check ignores repeat enter events from an object already counted.
        if ((other.transform.CompareTag("Player") || other.transform.CompareTag("NPC")) && !inRangeList.Contains(other.gameObject))
        {
            // Only the first entrant animates the doors. The effect plays when that entrant is a
            // customer in MoveOut.
            if (inRangeList.Count <= 0)
            {
                CustomerProxy customer = other.GetComponent<CustomerProxy>();
                if(customer != null && customer.state == CustomerState.MoveOut)
                {
                    EnableDoor(true, true);
                }
                else
                {
                    EnableDoor(true, false);
                }
            }
            inRangeList.Add(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if ((other.transform.CompareTag("Player") || other.transform.CompareTag("NPC")) && inRangeList.Contains(other.gameObject))
        {
            inRangeList.Remove(other.gameObject);
            if (inRangeList.Count <= 0)
            {
                CustomerProxy customer = other.GetComponent<CustomerProxy>();
                // The state of the last object to leave decides the effect: it plays only for a
                // customer in WaitFood.
                EnableDoor(false, customer != null && customer.state == CustomerState.WaitFood);
            }
        }
    }

    /// <summary>
    /// Opens or closes the doors without the exit effect.
    /// </summary>
    public void EnableDoor(bool isOpen)
    {
        EnableDoor(isOpen, false);
    }

    private void EnableDoor(bool isOpen,bool outOpen)
    {
        this.isOpen = isOpen;
        // Open means both doors at 0. Closed means mirrored angles, -110 on the left and 110 on
        // the right.
        leftDoor.DOLocalRotate(new Vector3(0, isOpen?0 : -110, 0), 0.25f);
        rightDoor.DOLocalRotate(new Vector3(0, isOpen ? 0 : 110, 0), 0.25f);
        if (outOpen)
        {
            // The prefab is loaded from Resources on each use, parented to FarmSceneMgr, and
            // destroyed after 3 seconds.
            Destroy(Instantiate(Resources.Load<GameObject>("Prefab/DoorEffect"), FarmSceneMgr.Instance().transform), 3f);
        }
    }
}
