/*
 * Keeps one countdown timer per boost type, each with a multiplier, plus a random short-lived
 * "fly" multiplier. BoostMgr.Init reads the boost table and builds the timers; each timer restores
 * its saved remaining time from PlayerPrefs and subtracts the time passed since it was last saved.
 * Update ticks every timer once per second of frame time and ages the fly multiplier. AddBoost and
 * AddTime extend a timer and reset the related ad state. A save message writes every timer back,
 * and GetTotalMul multiplies the fly value by each active timer's multiple.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Remaining time lives in TotalTime as whole ticks, and curTime counts the fraction of a second
/// until the next tick.
/// </summary>
public class BoostTimer
{
    public BoostType type;
    const string TOTAL_TIME_KEY = "BoostTotalTime_";
    long m_totalTime;
    public long TotalTime {
        get { return m_totalTime; }
        set { m_totalTime = value; }
    }
    const string LAST_TIME_KEY = "BoostLastTime_";
    /// <summary>
    /// -1 marks that no timestamp has been saved yet.
    /// </summary>
    long m_lastTime = -1;
    public long LastTime {
        get { return m_lastTime; }
        set { m_lastTime = value; }
    }
    public string iconStr;
    public long OffsetTime;
    /// <summary>
    /// Starts at 1, so a timer with no table row leaves products unchanged.
    /// </summary>
    public float multiple = 1;
    float curTime;
    float refreshTime;
    public bool inUse = false;

    /// <summary>
    /// While active, LastTime is stamped every frame so a save records when the timer last ran. At
    /// 60 fps curTime falls by about 0.0167 per frame and reaches zero after roughly 60 frames,
    /// which takes TotalTime from 300 to 299 and broadcasts a refresh. If inUse has been cleared
    /// while time remains, this only broadcasts once a second and consumes nothing.
    /// </summary>
    public void Update()
    {
        if (inUse)
        {
            LastTime = TimeHelper.GetNowTimeStampByBJ();

            curTime -= Time.deltaTime;
            if (curTime <= 0)
            {
                // When TotalTime is already 0, curTime is not reset and the next check clears
                // inUse.
                if (TotalTime > 0)
                {
                    curTime = 1;
                    TotalTime--;
                }
                if (TotalTime <= 0)
                {
                    inUse = false;
                }
                Facade.SendNotification(MsgDefine.BOOST_REFRESH);
            }
        }
        else if (TotalTime > 0)
        {
            refreshTime -= Time.deltaTime;
            if (refreshTime <= 0)
            {
                refreshTime = 1;
                Facade.SendNotification(MsgDefine.BOOST_REFRESH);
            }
        }
    }

    /// <summary>
    /// The one-second countdown restarts only for an idle timer, so topping up a running boost does
    /// not delay its next tick. Time adds to what is left: 120 plus 300 gives 420.
    /// </summary>
    public void AddTime(long addTime)
    {
        if (inUse == false)
        {
            curTime = 1;
        }

        inUse = true;
        TotalTime += addTime;

        FireBaseTool.PlayerSpeedupUse(SceneExtension.SceneName);

        Facade.SendNotification(MsgDefine.BOOST_REFRESH);
    }

    /// <summary>
    /// Load is the only caller here. QuitGame always writes both keys together, so a missing save
    /// gives TotalTime 0, and the guard keeps the -1 default out of the subtraction.
    /// </summary>
    public void CountTime()
    {
        if (TotalTime > 0)
        {
            long now = TimeHelper.GetNowTimeStampByBJ();
            TotalTime -= now - LastTime;
            if (TotalTime <= 0)
            {
                TotalTime = 0;
                inUse = false;
            }
        }
    }

    /// <summary>
    /// An idle timer keeps its older timestamp. The values are stored as strings because
    /// PlayerPrefs has no long setter, under keys made of the prefix plus the enum name.
    /// </summary>
    public void QuitGame()
    {
        if (inUse)
        {
            LastTime = TimeHelper.GetNowTimeStampByBJ();
        }
        PlayerPrefs.SetString(TOTAL_TIME_KEY + type, TotalTime.ToString());
        PlayerPrefs.SetString(LAST_TIME_KEY + type, LastTime.ToString());
    }

    /// <summary>
    /// Reads the time saved at the last quit and deducts the time spent away.
    /// </summary>
    public void Load()
    {
        // A non-numeric saved value makes long.Parse throw.
        TotalTime = long.Parse(PlayerPrefs.GetString(TOTAL_TIME_KEY + type, "0"));
        LastTime = long.Parse(PlayerPrefs.GetString(LAST_TIME_KEY + type, "-1"));
        // inUse is set first so a positive saved remainder resumes; CountTime may then clear it.
        inUse = TotalTime > 0;
        CountTime();
    }

    public long GetChange()
    {
        return LastTime % 7;
    }
}

/// <summary>
/// 加成管理
/// </summary>
public class BoostMgr : Singleton<BoostMgr>
{
    private List<RefBoost> infoList;
    /// <summary>
    /// Holds one entry per BoostType value, built in InitList. Init must run before Update or any
    /// lookup.
    /// </summary>
    private List<BoostTimer> timerList;

    public bool IsShowFly { get; private set; }
    /// <summary>
    /// 1 is neutral. SetTotalMul raises it, and OnHideFlyReward drops it back to 1.
    /// </summary>
    public float TotalMul { get; private set; } = 1f;
    const float MAX_SHOW_FLY_TIME = 60;
    private float curShowFlyTime = 0f;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        this.InitList();
        this.InitMsg();
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
		// Only unregisters; the timers are not saved here.
		this.ClearMsg();
	}

    /// <summary>
    /// 逐帧刷新
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < this.timerList.Count; i++)
        {
            this.timerList[i].Update();
        }

        UpdateFlyTime();
    }

    #region msg

    /// <summary>
    /// 初始化消息
    /// </summary>
    void InitMsg()
    {
        Facade.RegisterView(MsgDefine.BOOST_HIDE_FLY_REWARD, this.OnHideFlyReward);
        Facade.RegisterView(MsgDefine.CORE_SAVE_GAME, this.OnSaveGame);
    }

    /// <summary>
    /// 清理消息
    /// </summary>
    private void ClearMsg()
    {
        Facade.RemoveView(MsgDefine.BOOST_HIDE_FLY_REWARD, this.OnHideFlyReward);
        Facade.RemoveView(MsgDefine.CORE_SAVE_GAME, this.OnSaveGame);
    }

    /// <summary>
    /// 隐藏飞奖励
    /// </summary>
    void OnHideFlyReward(object[] _objs)
    {
        // Also called with null from UpdateFlyTime, and the arguments are ignored.
        this.IsShowFly = false;
        TotalMul = 1f;
    }

    /// <summary>
    /// 保存游戏
    /// </summary>
    void OnSaveGame(object[] _objs)
    {
        this.QuitGame();
    }

    #endregion

    /// <summary>
    /// 更新飞翔时间
    /// </summary>
    private void UpdateFlyTime() {
        // The clock runs even when no fly reward is shown. SetTotalMul zeroes it, so a shown
        // reward lasts 60 seconds after the latest call.
        this.curShowFlyTime += Time.deltaTime;
        if (this.curShowFlyTime >= MAX_SHOW_FLY_TIME) {
            this.curShowFlyTime = 0;
            this.OnHideFlyReward(null);
        }
    }

    /// <summary>
    /// 初始化表
    /// </summary>
    void InitList()
    {
        // infoList copies the map's values, so its order is the dictionary's enumeration order.
        RefManager.Instance.LoadTable(ref RefBoost.cacheMap);
        this.infoList = new List<RefBoost>(RefBoost.cacheMap.Values);

        var boosttypearray = System.Enum.GetValues(typeof(BoostType));
        this.timerList = new List<BoostTimer>();
        // One timer per BoostType.
        foreach (BoostType type in boosttypearray)
        {
            BoostTimer timer = new BoostTimer();
            timer.type = type;
            // type must be set first because the PlayerPrefs keys depend on it.
            timer.Load();
            this.timerList.Add(timer);
        }
        // A boost running since the last quit keeps its row's multiple.
        foreach (RefBoost info in this.infoList)
        {
            // When several rows share a type, the row that comes last in infoList sets the values.
            BoostTimer timer = this.GetTimer(info.BoostType);
            timer.multiple = info.Multiple;
            timer.iconStr = info.IconStr;
        }
    }

    /// <summary>
    /// 计算总倍数
    /// </summary>
    public float GetTotalMul()
    {
        // For example, a fly value of 1 with active timers at 2 and 1.5 gives 3. Idle timers are
        // skipped whatever their multiple.
        float mul = TotalMul;
        for (int i = 0; i < this.timerList.Count; i++)
        {
            if (this.timerList[i].inUse)
            {
                mul *= this.timerList[i].multiple;
            }
        }
        return mul;
    }

    public void SetTotalMul()
    {
        // The float overload of Random.Range includes both ends.
        TotalMul = Random.Range(3f, 6f);
        IsShowFly = true;
        curShowFlyTime = 0;
        Facade.SendNotification(MsgDefine.UI_SHOW_FLY_REWARD);
    }

    /// <summary>
    /// 增加加成时间
    /// </summary>
    public void AddTime(BoostType type, long time)
    {
        BoostTimer timer = GetTimer(type);
        timer.AddTime(time);
        // Runs after the time is added, so listeners see the extended timer.
        if (type == BoostType.Refresh)
        {
            //广告刷新奖励次数增加
            Facade.SendNotification(MsgDefine.ADBOARD_REFRESH);
            Facade.SendNotification(MsgDefine.AD_REWARD_IS_CLICK, false);
            AdMgr.Instance.SetReady(AdPosDefine.REWARD);
        }
        else if (type == BoostType.Work)
        {
            //广告员工招聘卷次数增加
            Facade.SendNotification(MsgDefine.ADROLLHIRE_CREATE);
            Facade.SendNotification(MsgDefine.AD_STAFF_IS_CLICK, false);
            AdMgr.Instance.SetReady(AdPosDefine.STAFF);
        }
    }

    /// <summary>
    /// 添加 1：5分钟自营商品免费 2：15分钟员工工作效率提升33% 3：1小时刷新卷 4：2小时工作满意度提升 5：一小时招聘卷
    /// </summary>
    public void AddBoost(int index, bool use = true, bool showTip = true)
    {
        RefBoost info = this.GetInfo(index);
        // The row's Time is in seconds. GetInfo returns null for an unknown index, and this line
        // then throws.
        long sec = info.Time;
        BoostTimer timer = this.GetTimer(info.BoostType);
        // The newest row's multiple covers all remaining time. With 100 left at ×2, adding a 300 s
        // row at ×3 leaves 400 at ×3.
        timer.multiple = info.Multiple;
        timer.iconStr = info.IconStr;
        this.AddTime(info.BoostType, sec); 
        if (showTip)
        {
            OpenTipMsg.OpenBoostSuccess(info.BoostType);
        }
    }

    /// <summary>
    /// Linear search that returns the first matching Index, or null when no row matches.
    /// </summary>
    public RefBoost GetInfo(int index)
    {
        for (int i = 0; i < this.infoList.Count; i++)
        {
            if (this.infoList[i].Index == index)
            {
                return this.infoList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Logs and returns null when no timer matches. Callers here dereference the result directly.
    /// </summary>
    public BoostTimer GetTimer(BoostType _type)
    {
        for (int i = 0; i < this.timerList.Count; i++)
        {
            BoostTimer timer = this.timerList[i];
            if (timer.type == _type)
            {
                return timer;
            }
        }

        Debug.LogError("[GetTimer]获取空," + _type);

        return null;
    }

    private void QuitGame()
    {
        for (int i = 0; i < this.timerList.Count; i++)
        {
            this.timerList[i].QuitGame();
        }
    }

    /// <summary>
    /// Keys are active multiples above 1, and each value is GetChange. Two timers with the same
    /// multiple keep the later one's value. Entries are re-added in ascending value order, then key
    /// 1 gets 1 plus the sum of the values. For {2:3, 1.5:1} this gives {1.5:1, 2:3, 1:5}. The
    /// "&gt; 1" filter keeps key 1 free for this last Add.
    /// </summary>
    public Dictionary<float, long> GetUseTimeDic()
    {
        Dictionary<float, long> d = new Dictionary<float, long>();
        for (int i = 0; i < timerList.Count; i++)
        {
            BoostTimer timer = timerList[i];
            if (timer.inUse && timer.multiple > 1)
            {
                if (d.ContainsKey(timer.multiple))
                {
                    d[timer.multiple] = timer.GetChange();
                }
                else
                {
                    d.Add(timer.multiple, timer.GetChange());
                }
            }
        }
        float base_num = 1;
        var sorted = d.OrderBy(kp => kp.Value);
        var sorted2 = new Dictionary<float, long>();
        foreach (var kv in sorted)
        {
            sorted2.Add(kv.Key, kv.Value);
            base_num += kv.Value;
        }
        sorted2.Add(1, (long)base_num);
        return sorted2;
    }

    /// <summary>
    /// The fly line comes first. Boost_x2 and Doller show the full multiple, while the other listed
    /// types show only the bonus, so 1.5 becomes "+0.5". Types without a case add nothing.
    /// </summary>
    public string GetBoostMulDes()
    {
        StringBuilder sb = new StringBuilder();
        if (IsShowFly)
        {
            sb.Append($"{LanMgr.GetLanByKey(241)}X{TotalMul} <sprite name=\"Doller\">\n");
        }
        for (int i = 0; i < timerList.Count; i++)
        {
            BoostTimer timer = timerList[i];
            if (timer.inUse && timer.multiple > 1)
            {
                switch (timer.type)
                {
                    case BoostType.Boost_x2:
                    case BoostType.Doller:
                        sb.Append($"{LanMgr.GetLanByKey(887)}X{timer.multiple}\n");//多倍金币
                        break;
                    case BoostType.Anger:
                        sb.Append($"{LanMgr.GetLanByKey(776)}<sprite name=\"ShopUpExp\">+{timer.multiple-1}\n");//愤怒值减少，原出售价格上涨
                        break;
                    case BoostType.Work:
                        sb.Append($"{LanMgr.GetLanByKey(129)}<sprite name=\"NeedEfficiency\">+{timer.multiple - 1}\n");//工作效率加快，原工作时间减少
                        break;
                    case BoostType.Refresh:
                        sb.Append($"{LanMgr.GetLanByKey(775)}<sprite name=\"Content\">+{timer.multiple - 1}\n");//顾客满意度上涨
                        break;
                }
            }
        }
        return sb.ToString();
    }
}
