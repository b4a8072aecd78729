/*
 * Manages the top bar's boost, double, map and tip buttons and its timer labels. OnPreOpen looks
 * up the widgets, wires the tip and map clicks, subscribes to notifications and fills the timer
 * labels. InitMsg wires the double button, and ClearMsg removes the double click and the
 * subscriptions. The world, double-reward and counter notifications all end in RefreshCounter,
 * which reads BoostMgr's timers and formats them with GetTimeStr. The double button starts a
 * rewarded ad whose callback adds a boost.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部界面管理
/// </summary>
public class TopPanel
{
    private GameObject itemGO;                              //界面
    private Button btnDouble;                               //双倍按钮
    private GameObject boostGO;                             //进货加速按钮
    private Text txtBoost;                                  //进货加速文本
    private GameObject doubleGO;                            //双倍按钮
    private Text txtDouble;                                 //双倍文本
    private Button btnMap;                                  //地图按钮
    private Button btnTip;                                  //提示按钮
    /// <summary>
    /// ClearMsg does not reset this flag, so it keeps its value for the lifetime of this TopPanel
    /// object.
    /// </summary>
    private bool iosOffset;                                 //iOS下移已做

    public TopPanel(GameObject itemGO)
    {
        this.itemGO = itemGO;
    }

    //打开界面时执行
    public void OnPreOpen()
    {
        boostGO = this.itemGO.transform.Find("BoostBtn").gameObject;
        txtBoost = this.itemGO.transform.Find("BoostBtn/Num").GetComponent<Text>();
        doubleGO = this.itemGO.transform.Find("DoubleBtn").gameObject;
        btnMap = this.itemGO.transform.Find("MapBtn").GetComponent<Button>();
        btnTip = this.itemGO.transform.Find("TipBtn").GetComponent<Button>();
        // The tip handler is attached here and the double handler in InitMsg. ClearMsg detaches
        // the double handler and the listeners added below.
        EventTriggerListener.Get(btnTip.gameObject).onClick = OnTipClick;
        EventTriggerListener.Get(btnMap.gameObject).onClick = OnMapClick;
        txtDouble = this.itemGO.transform.Find("DoubleBtn/Counter/Num").GetComponent<Text>();

        // UI_BIANHUAN and UI_CHENGONG both go to RefreshWorld, and the two TIP and two MAP
        // counters go to empty handlers. The three DOUBLEREWARDS begin events and REFRESHCOUNTER
        // all end in RefreshCounter.
        NotificationMgr.AddListener(NotificationNames.UI_BIANHUAN, RefreshWorld);
        NotificationMgr.AddListener(NotificationNames.UI_CHENGONG, RefreshWorld);
        NotificationMgr.AddListener(NotificationNames.TIP_BEGINCOUNTER, EnableTip);
        NotificationMgr.AddListener(NotificationNames.TIP_BEGINCOUNTER2, EnableTip);
        NotificationMgr.AddListener(NotificationNames.MAP_BEGINCOUNTER, EnableMapBtn);
        NotificationMgr.AddListener(NotificationNames.MAP_BEGINCOUNTER2, EnableMapBtn);
        NotificationMgr.AddListener(NotificationNames.DOUBLEREWARDS_BEGINCOUNTER, EnableDoubleBtn);
        NotificationMgr.AddListener(NotificationNames.DOUBLEREWARDS_BEGINCOUNTER2, EnableDoubleBtn);
        NotificationMgr.AddListener(NotificationNames.DOUBLEREWARDS_BEGINCOUNTER3, EnableCounter);   //继续计时
        NotificationMgr.AddListener(NotificationNames.DOUBLEREWARDS_REFRESHCOUNTER, RefreshCounter);

        // This fills the timer labels right away, so txtDouble and txtBoost must already be found
        // above. RefreshCounter ignores the null argument.
        RefreshWorld(null);

        if (DeviceHelper.IsIOSDevice() && !iosOffset)
        {
            iosOffset = true;
            RectTransform rt = itemGO.transform.GetComponent<RectTransform>();
            // The offset is applied once, so a panel opened again on an iOS device stays 50 units
            // down.
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y - 50);
        }
    }

    //初始化界面
    public void InitMsg()
    {
        // btnDouble is set only here, so ClearMsg's null check covers a panel that was opened
        // without InitMsg.
        btnDouble = this.itemGO.transform.Find("DoubleBtn").GetComponent<Button>();
        EventTriggerListener.Get(btnDouble.gameObject).onClick = OnDoubleClick;
    }

    //清理界面
    public void ClearMsg()
    {
        if (btnDouble != null)
        {
            EventTriggerListener.Get(btnDouble.gameObject).onClick = null;
        }
        // Each removal uses the same event name and handler as its AddListener in OnPreOpen, so
        // any listener added there needs a matching removal here.
        NotificationMgr.RemoveListener(NotificationNames.UI_BIANHUAN, RefreshWorld);
        NotificationMgr.RemoveListener(NotificationNames.UI_CHENGONG, RefreshWorld);
        NotificationMgr.RemoveListener(NotificationNames.TIP_BEGINCOUNTER, EnableTip);
        NotificationMgr.RemoveListener(NotificationNames.TIP_BEGINCOUNTER2, EnableTip);
        NotificationMgr.RemoveListener(NotificationNames.MAP_BEGINCOUNTER, EnableMapBtn);
        NotificationMgr.RemoveListener(NotificationNames.MAP_BEGINCOUNTER2, EnableMapBtn);
        NotificationMgr.RemoveListener(NotificationNames.DOUBLEREWARDS_BEGINCOUNTER, EnableDoubleBtn);
        NotificationMgr.RemoveListener(NotificationNames.DOUBLEREWARDS_BEGINCOUNTER2, EnableDoubleBtn);
        NotificationMgr.RemoveListener(NotificationNames.DOUBLEREWARDS_BEGINCOUNTER3, EnableCounter);
        NotificationMgr.RemoveListener(NotificationNames.DOUBLEREWARDS_REFRESHCOUNTER, RefreshCounter);
    }

    //响应变换事件
    private void RefreshWorld(object[] _objs)
    {
        // The argument is passed on unchanged, and RefreshCounter does not read it.
        RefreshCounter(_objs);
    }

    //响应提示按钮
    private void OnTipClick()
    {
        AudioMgr.PlayAudio("default_click");

        //对钻石，体力消耗进行验证
        if (GameMgr.Instance.diamond < GameMgr.Instance.tipCost)
        {
            TipMgr.ShowGoShop(Constants.magicID);
            return;
        }
        CurrencyMgr.Instance.Diamond -= GameMgr.Instance.tipCost;
    }

    //用以响应激活提示按钮
    private void EnableTip(object[] _objs)
    {
    }

    //响应地图按钮显示
    private void OnMapClick()
    {
        // Opens the WorldWindow singleton without checking any cost.
        WorldWindow.GetInstance().Open();
    }

    //用以响应激活地图按钮
    private void EnableMapBtn(object[] _objs)
    {
    }

    //用以响应激活双倍按钮
    private void EnableDoubleBtn(object[] _objs)
    {
        RefreshCounter(_objs);
    }

    //用以响应双倍开始计数
    private void EnableCounter(object[] _objs)
    {
        RefreshCounter(_objs);
    }

    //响应刷新计数器
    private void RefreshCounter(object[] _objs)
    {
        // The x2 boost's time on the double button, the longest running boost's on the boost button.
        txtDouble.text = GetTimeStr(BoostMgr.Instance.GetTimer(BoostType.Boost_x2).TotalTime);
        // Starts at 0 and keeps the largest TotalTime over every BoostType value. For example,
        // timers of 30 and 125 seconds give 125, shown as "02:05". If all timers are 0 or less, it
        // stays 0 and the label is blanked.
        long time = 0;
        foreach (BoostType type in System.Enum.GetValues(typeof(BoostType)))
        {
            time = System.Math.Max(time, BoostMgr.Instance.GetTimer(type).TotalTime);
        }
        txtBoost.text = GetTimeStr(time);
    }

    //响应双倍奖励按钮
    private void OnDoubleClick()
    {
        // RefBoost row 1 is the x2 boost.
        AdMgr.Instance.ShowReward(AdPosDefine.REWARD, () => BoostMgr.Instance.AddBoost(1));
    }

    //剩余时间 mm:ss, empty when nothing runs
    private static string GetTimeStr(long sec)
    {
        // Minutes are not capped at 59, so 3725 seconds gives "62:05". Zero or negative input
        // returns an empty string, which leaves the label blank.
        return sec > 0 ? string.Format("{0:00}:{1:00}", sec / 60, sec % 60) : string.Empty;
    }
}
