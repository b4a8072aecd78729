/*
 * Tracks the raw and cooked meat held on a belt, up to MAX_COUNT of each, and hands it to queued
 * cooks (raw) and waiters (cooked). AddSaveCapacity raises a count and shows one meat, either
 * through addSaveAction or through MeatMgr. CheckRawWait and CheckCookedWait lower a count, remove
 * one shown meat and pass it to the first queued proxy that can take it. AddWait and RemoveWait
 * manage the two queues, and SetGetting blocks hand-out from a queue while its flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 传送带信息
/// </summary>
public class BeltInfo
{
    /// <summary>
    /// 生肉到熟肉最多转换数量
    /// </summary>
    public const int MAX_COUNT = 30;

    /// <summary>
    /// 世界下标
    /// </summary>
    private int worldIndex;

    /// <summary>
    /// 未转换
    /// </summary>
    public int rawCount { get; private set; }

    /// <summary>
    /// 已转换
    /// </summary>
    public int cookedCount { get; private set; }

    /// <summary>
    /// 是否正在放入生肉
    /// </summary>
    public bool isRawGetting { get; private set; }

    /// <summary>
    /// 是否正在放入熟肉
    /// </summary>
    public bool isCookedGetting { get; private set; }

    /// <summary>
    /// 等待获取生肉
    /// </summary>
    private List<WorkerProxy> rawWaitList = new List<WorkerProxy>();

    /// <summary>
    /// 等待获取熟肉
    /// </summary>
    private List<WaiterProxy> cookedWaitList = new List<WaiterProxy>();

    /// <summary>
    /// 开始Add
    /// </summary>
    public System.Action<bool, Transform> addSaveAction;

    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        // Only the counts, the meat shown and the callback are reset; the wait lists and getting
        // flags keep their state.
        rawCount = 0;
        // With addSaveAction cleared, later AddSaveCapacity calls fall back to MeatMgr.AddNew.
        cookedCount = 0;
        addSaveAction = null;
        MeatMgr.Instance.Clear();
    }

    /// <summary>
    /// 检查是否可以保存
    /// </summary>
    public bool CheckSaveMax(bool isCooked)
    {
        if (isCooked)
        {
            // True while below 30: at 29 one more AddSaveCapacity is allowed, and reaching 30
            // makes this false.
            return cookedCount < MAX_COUNT;
        }
        else
        {
            return rawCount < MAX_COUNT;
        }
    }

    /// <summary>
    /// 添加保存容量
    /// </summary>
    public void AddSaveCapacity(bool isCooked, Transform target)
    {
        if (isCooked)
        {
            cookedCount++;
        }
        else
        {
            rawCount++;
        }

        // The count rises on both paths, but only one of the callback or MeatMgr.AddNew shows the
        // meat, never both.
        if (addSaveAction != null)
        {
            addSaveAction(isCooked, target);
            return;
        }

        MeatMgr.Instance.AddNew(isCooked, target);
    }

    /// <summary>
    /// 减少保存容量
    /// </summary>
    public void DecreaseSaveCapacity(bool isCooked)
    {
        // Only the shown meat is removed; callers lower the matching count themselves before
        // calling this.
        MeatMgr.Instance.DestroyMeat(isCooked);
    }

    /// <summary>
    /// 检查熟肉
    /// </summary>
    public void CheckCookedWait()
    {
        if (cookedCount <= 0 || cookedWaitList.Count <= 0 || isCookedGetting)
        {
            return;
        }

        // i only moves through RemoveAt. Null entries are dropped, and the first live waiter
        // either stops the loop when it has no space, staying queued, or takes one cooked meat and
        // leaves the queue, so each call serves at most one.
        for (int i = 0; i < cookedWaitList.Count; )
        {
            if (cookedWaitList[i] == null)
            {
                cookedWaitList.RemoveAt(i);
                continue;
            }
            else if (cookedWaitList[i].CheckSpace() <= 0)
            {
                return;
            }

            cookedCount--;
            DecreaseSaveCapacity(true);
            cookedWaitList[i].SetTakeMeat();
            cookedWaitList[i].AddCapacity(true);
            cookedWaitList.RemoveAt(i);

            break;
        }
    }

    /// <summary>
    /// 检查生肉
    /// </summary>
    public void CheckRawWait()
    {
        if (rawCount <= 0 || rawWaitList.Count <= 0 || isRawGetting)
        {
            return;
        }

        for (int i = 0; i < rawWaitList.Count; )
        {
            if (rawWaitList[i] == null)
            {
                rawWaitList.RemoveAt(i);
                continue;
            }
            else if (rawWaitList[i].curCapacity <= 0)
            {
                // A cook with no capacity stays at the head and blocks the cooks behind it until a
                // later call.
                return;
            }

            rawCount--;
            DecreaseSaveCapacity(false);
            rawWaitList[i].AddCapacity(false);
            rawWaitList[i].SetPutMeat();
            rawWaitList.RemoveAt(i);

            break;
        }
    }

    /// <summary>
    /// 移除等待
    /// </summary>
    public void RemoveWait(bool isCooked, WorkerProxy worker, WaiterProxy waiter)
    {
        if (isCooked)
        {
            // Only the list matching isCooked is touched, so the other proxy argument may be null;
            // Remove drops just the first match.
            cookedWaitList.Remove(waiter);
        }
        else
        {
            rawWaitList.Remove(worker);
        }
    }

    /// <summary>
    /// 设置获取
    /// </summary>
    public void SetGetting(bool isCooked, bool enable)
    {
        if (isCooked)
        {
            isCookedGetting = enable;
        }
        else
        {
            isRawGetting = enable;
        }
    }

    /// <summary>
    /// 添加等待
    /// </summary>
    public void AddWait(bool isCooked, WorkerProxy worker, WaiterProxy waiter)
    {
        if (isCooked)
        {
            // There is no duplicate check, so a proxy added twice stays queued until it is served
            // or removed twice.
            cookedWaitList.Add(waiter);
        }
        else
        {
            rawWaitList.Add(worker);
        }
    }

    /// <summary>
    /// 获取真实位置
    /// </summary>
    public Vector3 GetPos(int index)
    {
        // x steps 0.02255 per index from -0.251, so index 10 gives -0.0255 plus beginPos.x; the
        // height is fixed and z is offset from beginPos.z.
        return new Vector3((-0.251f + index * 0.02255f) + MeatMgr.Instance.beginPos.x,
            0.91175f, 0.1435f + MeatMgr.Instance.beginPos.z);
    }

    /// <summary>
    /// 获取容量
    /// </summary>
    public int GetSaveCount(bool isCooked)
    {
        return isCooked == true ? cookedCount : rawCount;
    }
}
