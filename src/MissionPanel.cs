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
    /// viewList[i] always belongs to MissionMgr.instance.curQuests[i]; the event handlers rely on
    /// this when they look up views by slot index.
    /// </summary>
    private GameObject itemGO;                              //界面
    private Transform missionRoot;                          //任务栏根节点
    private Image imgFill;                                  //游戏完成进度条
    private Text txtRate;                                   //游戏完成比值文字
    private GameObject finishHint;                          //全部任务完成后的走一圈提示
    private List<MissionView> viewList;                     //任务列表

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
    }

    //响应重置任务事件
    private void ResetMissionUI(object[] _objs)
    {
        //{ MissionMgr.instance.curQuests[index], index };
        MissionView mission = viewList[(int)_objs[1]];
        // Payload order is quest first, then slot index. The slot must be a boxed int inside
        // viewList's range, or the cast or the index lookup throws.
        QuestInfo quest = (QuestInfo)_objs[0];

        // The view is cleared first. A storylineid of 0 then leaves the slot empty, whereas
        // RefreshMissionUI fills it with a check that is always false.
        mission.Clear();

        if (quest.storylineid != 0)
        {
            int missionType = MissionCfg.instance.GetMissionTempType(quest.storylineid);
            if (missionType == 29 || missionType == 34)     //解锁工厂/店面
            {
                // For these types, done means isMapNotObj is false for the id. If config already
                // counts the mission finished while isMapNotObj is still true, the check stays
                // false for this view until the view is set again.
                HandleAny targetMission = () => { return !DecorationCfg.instance.isMapNotObj(quest.storylineid); };
                if (MissionCfg.instance.MissionIsFinish(quest.storylineid) && DecorationCfg.instance.isMapNotObj(quest.storylineid))
                {
                    targetMission = () => { return false; };
                }

                mission.SetData(targetMission, quest.storylineid);
            }
            else
            {
                // The delegate runs MissionCfg each time it is called, so the view always sees the
                // current finish state.
                mission.SetData(() => { return MissionCfg.instance.MissionIsFinish(quest.storylineid); }, quest.storylineid);
            }  
        }
    }

    //响应任务改变事件
    private void ChangeMissionRefresh(object[] _objs)
    {
        //{ changeType, index, quest };
        int changeType = (int)_objs[0];
        // All four entries are cast unconditionally, so every UI_CHANGEMISSION payload needs four
        // items, even when changeType is 2.
        int index = (int)_objs[1];
        QuestInfo quest = (QuestInfo)_objs[2];
        QuestInfo quest2 = (QuestInfo)_objs[3];

        // Type 1 re-sets the view without clearing it first, type 2 only updates the progress bar,
        // and any other type is ignored.
        if (changeType == 1)
        {
            //任务解锁改变
            MissionView mission = viewList[index];
            // A storylineid of 0 leaves the slot unchanged.
            if (quest.storylineid != 0)
            {
                int missionType = MissionCfg.instance.GetMissionTempType(quest.storylineid);
                if (missionType == 29 || missionType == 34)     //解锁工厂/店面
                {
                    HandleAny targetMission = () => { return !DecorationCfg.instance.isMapNotObj(quest.storylineid); };
                    if (MissionCfg.instance.MissionIsFinish(quest.storylineid) && DecorationCfg.instance.isMapNotObj(quest.storylineid))
                    {
                        targetMission = () => { return false; };
                    }
                    mission.SetData(targetMission, quest.storylineid);
                }
                else if (missionType == 32)     //收藏书的任务
                {
                    HandleAny targetMission = () => { return !DecorationCfg.instance.isMapNotObj(quest.storylineid); };
                    if (MissionCfg.instance.MissionIsFinish(quest.storylineid) && DecorationCfg.instance.isMapNotObj(quest.storylineid))
                    {
                        targetMission = () => { return false; };
                    }
                    // The callback gets quest2 from the payload, while RefreshList passes the same
                    // quest that the view shows.
                    mission.SetData(targetMission, quest.storylineid, () => { MissionMgr.instance.TryDoMission3202Fx(quest.storylineid, quest2); });
                }
                else
                {
                    mission.SetData(() => { return MissionCfg.instance.MissionIsFinish(quest.storylineid); }, quest.storylineid);
                }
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
        //{ MissionMgr.instance.curQuests[index], index };
        MissionView mission = viewList[(int)_objs[1]];
        QuestInfo quest = (QuestInfo)_objs[0];

        mission.Clear();

        if (quest.storylineid != 0)
        {
            int missionType = MissionCfg.instance.GetMissionTempType(quest.storylineid);
            if (missionType == 29 || missionType == 34)     //解锁工厂/店面
            {
                HandleAny targetMission = () => { return !DecorationCfg.instance.isMapNotObj(quest.storylineid); };
                if (MissionCfg.instance.MissionIsFinish(quest.storylineid) && DecorationCfg.instance.isMapNotObj(quest.storylineid))
                {
                    targetMission = () => { return false; };
                }

                mission.SetData(targetMission, quest.storylineid);
            }
            else
            {
                mission.SetData(() => { return MissionCfg.instance.MissionIsFinish(quest.storylineid); }, quest.storylineid);
            }
        }
        else
        {
            // Empty slots still get a view, with a completion check that is always false.
            mission.SetData(() => { return false; }, quest.storylineid);
        }
    }

    //生成任务列表
    private void RefreshList()
    {
        // One view per curQuests entry, in array order. Only slots 0 to 4 have their own position.
        for (int i = 0; i < MissionMgr.instance.curQuests.Length; i++)
        {
            QuestInfo quest = MissionMgr.instance.curQuests[i];
            GameObject go = PoolMgr.GetUI("Mission");
            go.transform.SetParent(this.missionRoot);
            // Index 5 and above fall back to slot 3's position and overlap it.
            go.transform.localPosition = GetMissionPlace(i);
            go.transform.localScale = new Vector3(1, 1, 1);

            // The view is added before SetData so that viewList[i] exists. This relies on the list
            // being empty when the loop starts.
            this.viewList.Add(new MissionView(go, this.missionRoot));
            if (quest.storylineid != 0)
            {
                int missionType = MissionCfg.instance.GetMissionTempType(quest.storylineid);
                if (missionType == 29 || missionType == 34)     //解锁工厂/店面
                {
                    HandleAny targetMission = () => { return !DecorationCfg.instance.isMapNotObj(quest.storylineid); };

                    //获得任务，完成且需要移动才完成的特殊情况
                    if (MissionCfg.instance.MissionIsFinish(quest.storylineid) && DecorationCfg.instance.isMapNotObj(quest.storylineid))
                    {
                        targetMission = () => { return false; };
                    }

                    this.viewList[i].SetData(targetMission, quest.storylineid);
                }
                else if (missionType == 32)     //收藏书的任务
                {
                    HandleAny targetMission = () => { return !DecorationCfg.instance.isMapNotObj(quest.storylineid); };

                    //获得任务，完成且需要移动才完成的特殊情况
                    if (MissionCfg.instance.MissionIsFinish(quest.storylineid) && DecorationCfg.instance.isMapNotObj(quest.storylineid))
                    {
                        targetMission = () => { return false; };
                    }

                    this.viewList[i].SetData(targetMission, quest.storylineid, () => { MissionMgr.instance.TryDoMission3202Fx(quest.storylineid, quest); });
                }
                else
                {
                    this.viewList[i].SetData(() => { return MissionCfg.instance.MissionIsFinish(quest.storylineid); }, quest.storylineid);
                }
            }
            else
            {
                this.viewList[i].SetData(() => { return false; }, quest.storylineid);
            }
            
        }
    }

    //刷新游戏进度
    private void RefreshRate()
    {
        // For example, finishRate 12 with 48 ids shows "12/48" and a fill of 0.25. Float division
        // avoids truncating to 0, and an empty TotalIds gives NaN or Infinity instead of throwing.
        this.txtRate.text = MissionCfg.instance.finishRate + "/" + MissionCfg.instance.TotalIds.Count;
        this.imgFill.fillAmount = Convert.ToSingle(MissionCfg.instance.finishRate) / MissionCfg.instance.TotalIds.Count;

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
        return MissionCfg.instance.IsAllFinish();
    }

    //获取新解锁任务的位置
    public Vector3 GetFirstMissionPoint()
    {
        // Throws if viewList is empty, which happens when curQuests has no entries or ClearMsg has
        // run.
        return this.viewList[0].GetFirstMissionPoint();
    }
}
