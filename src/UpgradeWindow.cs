/*
 * Shows the upgrade views for workers or for waiters under two tabs. Opening runs a slide-and-fade
 * animation. curType records which tab is shown. The UpgradeSucc, UPGRADE_AD_USED and Money_Change
 * messages all redraw that tab through RefreshAll. The waiter tab can only be chosen while
 * RestaurantMgr reports the waiter layer enabled, and its Sign marker appears only after the
 * ThirdTouch guide step finishes. canAD is turned on by each upgrade success and off by the
 * ad-used message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public partial class UpgradeWindow : BaseWindowWrapper<UpgradeWindow>
{
    //目录
    private RectTransform upgradeRoot;
    //按钮
    private Button btnClose;
    private Button btnWorker;
    private Button btnWaiter;
    private GameObject imgLock;
    //其他
    private Text txtTitle;
    /// <summary>
    /// Read by RefreshAll to redraw the same tab and by GetFirstUpgradeBtn to pick which list to
    /// index.
    /// </summary>
    private UsingType curType;

    private Transform workerRoot;
    private Transform waiterRoot;

    /// <summary>
    /// Both lists are created empty in InitCtrl; GetFirstUpgradeBtn reads element 0 of whichever
    /// list matches curType.
    /// </summary>
    private List<UpgradeView> workerViewList;
    private List<UpgradeView> waiterViewList;

    //打开动画的终点
    private Vector3 rootPos;
    /// <summary>
    /// rootPos and upgradePos are resting positions; OnPreOpen moves both panels to StdHeight and
    /// tweens them back to these points.
    /// </summary>
    private Vector3 upgradePos;

    /// <summary>
    /// Set true by each UpgradeSucc message received while this window is registered, false once the
    /// upgrade ad is used.
    /// </summary>
    public bool canAD { get; private set; }

    protected override void InitCtrl()
    {
        base.InitCtrl();
        //目录
        upgradeRoot = transform.Find("Root/UpgradeRoot").GetComponent<RectTransform>();
        //按钮
        btnClose = transform.Find("Root/BtnClose").GetComponent<Button>();
        btnClose.onClick.AddListener(() => OnCloseClick());
        btnWorker = transform.Find("Root/BtnChangeUpgrade").GetComponent<Button>();
        btnWorker.onClick.AddListener(() => ChangeToWorker());
        btnWaiter = transform.Find("Root/BtnChangeWaiter").GetComponent<Button>();
        btnWaiter.onClick.AddListener(() => ChangeToWaiter());
        imgLock = btnWaiter.transform.Find("Lock").gameObject;
        //其他
        txtTitle = transform.Find("Root/Title").GetComponent<Text>();

        workerViewList = new List<UpgradeView>();
        waiterViewList = new List<UpgradeView>();

        workerRoot = upgradeRoot.Find("Mask/WorkerRoot");
  
        waiterRoot = upgradeRoot.Find("Mask/WaiterRoot");

        // Captured once in InitCtrl, before any open animation moves the panels, so they hold the
        // layout positions.
        rootPos = btnClose.transform.parent.localPosition;
        upgradePos = upgradeRoot.localPosition;

    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        float _time = 0.3f;
        //升级
        upgradeRoot.anchoredPosition = new Vector2(upgradeRoot.anchoredPosition.x, UICtrl.StdHeight);
        MaskableGraphic[] _subImgs = upgradeRoot.GetComponentsInChildren<MaskableGraphic>(true);
         for (int i = 0; i < _subImgs.Length; i++)
             _subImgs[i].color = new Color(_subImgs[i].color.r, _subImgs[i].color.g, _subImgs[i].color.b, 0);
        //关闭按钮
        btnClose.transform.parent.localPosition = new Vector2(btnClose.transform.parent.localPosition.x, UICtrl.StdHeight);
        MaskableGraphic[] _subImgs2 = btnClose.transform.parent.GetComponentsInChildren<MaskableGraphic>(true);
        for (int i = 0; i < _subImgs2.Length; i++)
            _subImgs2[i].color = new Color(_subImgs2[i].color.r, _subImgs2[i].color.g, _subImgs2[i].color.b, 0);
        //打开动画：关闭栏滑回，随后升级栏显示并滑回，全部淡入
        btnClose.transform.parent.DOLocalMove(rootPos, _time).OnComplete(() =>
        {
            upgradeRoot.gameObject.SetActive(true);
            upgradeRoot.DOLocalMove(upgradePos, _time);
        });
        for (int i = 0; i < _subImgs2.Length; i++)
            _subImgs2[i].DOFade(1f, _time * 2);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        effectCtrl.PlayEffect(UIEffectType.CommonWindow, transform, Vector3.one * 0.8f, true);
        // Kept hidden here; the completion callback of the close-bar tween in OnPreOpen activates
        // it again.
        upgradeRoot.gameObject.SetActive(false);
        CheckType();
        NewbieCtrl.GetInstance().CallFinishGuideInvoke();
        btnWaiter.transform.Find("Sign").localScale = Vector3.zero;
    }

    protected override void InitMsg()
    {
        base.InitMsg();
        RegisterMsg(FSMsgType.UpgradeSucc, UpgradeSuccess);
        RegisterMsg(MsgDefine.UPGRADE_AD_USED, DisableUpgradeAD);
        // Redraws the current tab whenever a Money_Change message arrives; the arguments are
        // ignored.
        RegisterMsg("Money_Change", RefreshAll);
        this.RegisterMsg(FSMsgType.FinishGuide, FinishGuide);
    }

    protected override void ClearMsg()
    {
        base.ClearMsg();
    }

    private void FinishGuide(object[] _objs)
    {
        if (_objs == null)
            return;
        // Only the ThirdTouch guide step reveals the marker, scaling it from zero to full size
        // over 0.4 seconds.
        if ((NewbieType)_objs[0] == NewbieType.ThirdTouch)       
            btnWaiter.transform.Find("Sign").DOScale(Vector3.one, 0.4f);
    }
    
    private void UpgradeSuccess(object[] _objs)
    {
        canAD = true;
        RefreshAll(_objs);
    }
    private void DisableUpgradeAD(object[] _objs)
    {
        canAD = false;
        RefreshAll(_objs);
    }
    /// <summary>
    /// Ignores its arguments and redraws whichever tab curType names.
    /// </summary>
    private void RefreshAll(object[] _objs)
    {
        Refresh(curType);
    }
    private void ChangeToWorker()
    {
        Refresh(UsingType.Worker);
    }
    private void ChangeToWaiter()
    {
        // While the waiter layer is not enabled, clicking the waiter tab changes nothing.
        if (RestaurantMgr.Instance.GetCurLayerEnable(UsingType.Waiter))
            Refresh(UsingType.Waiter);
    }
    private void OnCloseClick()
    {
        effectCtrl.ClearEffect();
        effectCtrl.CheckClose(transform.Find("Root").gameObject, ()=>UICtrl.CloseProgressWindow(UpgradeWindow.GetInstance()));
    }

    private void CheckType()
    {
        // On open, shows the waiter tab when its layer is enabled and the worker tab otherwise.
        if (RestaurantMgr.Instance.GetCurLayerEnable(UsingType.Waiter))
        Refresh(UsingType.Waiter);
        else
        Refresh(UsingType.Worker);

        btnWaiter.transform.Find("Sign").localScale = Vector3.zero;
    }

    private void RefreshWorker()
    {
        for (int i = 0; i < workerViewList.Count; i++)
        {
            workerViewList[i].Refresh();
        }
    }

    private void RefreshWaiter()
    {
        for (int i = 0; i < waiterViewList.Count; i++)
        {
            waiterViewList[i].Refresh();
        }
    }

    /// <summary>
    /// Returns the button point of the first view in the current tab's list. If curType is neither
    /// type, it returns null. If that list is empty, the [0] index throws.
    /// </summary>
    public Transform GetFirstUpgradeBtn()
    {
        if (curType == UsingType.Worker)
            return workerViewList[0].GetBtnPoint();
        else if (curType == UsingType.Waiter)
            return waiterViewList[0].GetBtnPoint();
        else
            return null;
    }

    public Transform GetCloseBtn()
    {
        return btnClose.transform;
    }

    public Transform GetBtnChangeWaiter()
    {
        return btnWaiter.transform;
    }
}
