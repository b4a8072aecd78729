using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务面板管理
/// </summary>
public class MissionPanel
{
    /// <summary>
    /// viewList[i] always belongs to MissionMgr.Instance.GetPlaceMission(i); the event handlers rely on
    /// this when they look up views by slot index.
    /// </summary>
    private GameObject itemGO;                              //界面
    private Transform missionRoot;                          //任务栏根节点
    private Image imgFill;                                  //游戏完成进度条
    private Text txtRate;                                   //游戏完成比值文字
    private GameObject finishHint;                          //全部任务完成后的走一圈提示
    private List<MissionView> viewList;                     //任务列表

    public MissionPanel(GameObject itemGO)
    {
        this.itemGO = itemGO;
    }

    //打开界面时执行
    public void OnPreOpen()
    {
        // itemGO must be set before this runs, and it must contain MissionRoot, StarFill, StarRate
        // and FinishHint.
        missionRoot = this.itemGO.transform.Find("MissionRoot");
        imgFill = this.itemGO.transform.Find("StarFill").GetComponent<Image>();
        txtRate = this.itemGO.transform.Find("StarRate").GetComponent<Text>();
        finishHint = this.itemGO.transform.Find("FinishHint").gameObject;
        finishHint.SetActive(false);

        // A fresh list on every open. ClearMsg is the only place that calls Clear on views left in
        // the old list.
        viewList = new List<MissionView>();

        // The list must be filled before the listeners are added, because every handler indexes
        // viewList by slot.
        RefreshList();
        RefreshRate();

        NotificationMgr.AddListener(NotificationNames.UI_CHANGEMISSION, ChangeMissionRefresh);
        NotificationMgr.AddListener(NotificationNames.UI_RESETMISSION, ResetMissionUI);
        NotificationMgr.AddListener(NotificationNames.UI_REFRESHMISSION, RefreshMissionUI);
    }

    //初始化界面
    public void InitMsg()
    {

    }

    //清理界面
    public void ClearMsg()
    {
        // Needs OnPreOpen to have run first, since viewList is null until then.
        for (int i = 0; i < this.viewList.Count; i++)
        {
            this.viewList[i].Clear();
        }

        this.viewList.Clear();

        //回收任务栏并移除监听
        foreach (Transform child in missionRoot)
        {
            PoolMgr.Recycle("UI/Mission", child.gameObject);
        }
        NotificationMgr.RemoveListener(NotificationNames.UI_CHANGEMISSION, ChangeMissionRefresh);
        NotificationMgr.RemoveListener(NotificationNames.UI_RESETMISSION, ResetMissionUI);
        NotificationMgr.RemoveListener(NotificationNames.UI_REFRESHMISSION, RefreshMissionUI);
    }

    //响应重置任务事件
    private void ResetMissionUI(object[] _objs)
    {
        //{ MissionMgr.Instance.GetPlaceMission(index), index };
        MissionView mission = viewList[(int)_objs[1]];
        // Payload order is mission first, then slot index. The slot must be a boxed int inside
        // viewList's range, or the cast or the index lookup throws.
        MissionInfo quest = (MissionInfo)_objs[0];

        // The view is cleared first. A null mission then leaves the slot empty.
        mission.Clear();

        if (quest != null)
        {
            mission.ChangeMission(quest);
        }
    }

    //响应任务改变事件
    private void ChangeMissionRefresh(object[] _objs)
    {
        //{ changeType, index, quest };
        int changeType = (int)_objs[0];
        // All three entries are cast unconditionally, so every UI_CHANGEMISSION payload needs three
        // items, even when changeType is 2.
        int index = (int)_objs[1];
        MissionInfo quest = (MissionInfo)_objs[2];

        // Type 1 re-sets the view without clearing it first, type 2 only updates the progress bar,
        // and any other type is ignored.
        if (changeType == 1)
        {
            //任务解锁改变
            MissionView mission = viewList[index];
            // A null mission leaves the slot unchanged.
            if (quest != null)
            {
                mission.ChangeMission(quest);
            }
        }
        else if (changeType == 2)
        {
            //任务刷新
            RefreshRate();
        }
    }

    //响应任务刷新事件
    private void RefreshMissionUI(object[] _objs)
    {
        //{ MissionMgr.Instance.GetPlaceMission(index), index };
        MissionView mission = viewList[(int)_objs[1]];
        MissionInfo quest = (MissionInfo)_objs[0];

        mission.Clear();

        if (quest != null)
        {
            mission.ChangeMission(quest);
        }
    }

    //生成任务列表
    private void RefreshList()
    {
        // One view per mission slot, in slot order.
        for (int i = 0; i < MissionMgr.PLACE_COUNT; i++)
        {
            MissionInfo quest = MissionMgr.Instance.GetPlaceMission(i);
            GameObject go = PoolMgr.GetUI("Mission");
            go.transform.SetParent(this.missionRoot);
            go.name = "Mission" + (i + 1);
            go.transform.localPosition = GetMissionPlace(i);
            go.transform.localScale = new Vector3(1, 1, 1);

            // The view is added before ChangeMission so that viewList[i] exists. This relies on the list
            // being empty when the loop starts.
            this.viewList.Add(new MissionView(go));
            if (quest != null)
            {
                this.viewList[i].ChangeMission(quest);
            }
        }
    }

    //刷新游戏进度
    private void RefreshRate()
    {
        // For example, 12 finished of 48 missions shows "12/48" and a fill of 0.25. Float division
        // avoids truncating to 0, and an empty table gives NaN or Infinity instead of throwing.
        this.txtRate.text = MissionMgr.Instance.GetFinishCount() + "/" + RefMission.cacheMap.Count;
        this.imgFill.fillAmount = Convert.ToSingle(MissionMgr.Instance.GetFinishCount()) / RefMission.cacheMap.Count;

        if (CheckAllFinish())
        {
            this.finishHint.SetActive(true);
        }
        else
        {
            this.finishHint.SetActive(false);
        }
    }

    //通过任务位获取当前任务坐标
    public Vector3 GetMissionPlace(int missionPlace)
    {
        // Top row of three at y 15.5, spaced 55.5 apart; bottom row of two at y -20, offset 63
        // apart.
        switch (missionPlace)
        {
            case 0:
                return new Vector3(-64.5f, 15.5f, 0f);
            case 1:
                return new Vector3(-9f, 15.5f, 0f);
            case 2:
                return new Vector3(46.5f, 15.5f, 0f);
            case 3:
                return new Vector3(-36.5f, -20f, 0f);
            case 4:
                return new Vector3(26.5f, -20f, 0f);
            default:
                return new Vector3(-36.5f, -20f, 0f);
        }
    }

    //判断游戏是否完成
    private bool CheckAllFinish()
    {
        return MissionMgr.Instance.GetFinishCount() >= RefMission.cacheMap.Count;
    }

    //获取新解锁任务的位置
    public Vector3 GetFirstMissionPoint()
    {
        // Throws if viewList is empty, which happens when ClearMsg has run.
        return this.viewList[0].GetPos();
    }
}
