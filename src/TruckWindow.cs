/*
 * Displays one truck's level and upgrade cost and lets the player pay gold to upgrade it. The
 * truck arrives only through the ClickUpgrade message handled by SetTruck. Refresh does nothing
 * until that has happened. OnOpen refreshes the view, then replaces the name text from the
 * language table. A successful upgrade broadcasts UpgradeSucc, plays a scale pop on the button and
 * then closes the window through the same path as the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//My Truck
public class TruckWindow : BaseWindowWrapper<TruckWindow>
{
    private Transform root;
    private Text txtDesc;
    private Text txtName;
    private Text txtLevel;
    private Button btnUpgrade;
    private Button btnClose;

    private Transform modelRoot;
    /// <summary>
    /// Null until a ClickUpgrade message supplies a truck; Refresh returns early and OnUpgradeClick
    /// does nothing while it is null.
    /// </summary>
    private TruckInfo curTruck;


    private Image imgUpgrade;
    private Shadow shaUpgrade;
    private Text txtCost;

    protected override void InitCtrl()
    {
        base.InitCtrl();

        root = transform.Find("Root");
        btnClose = transform.Find("Root/BtnClose").GetComponent<Button>();
        btnClose.onClick.AddListener(() => OnCloseClick());

        btnUpgrade = transform.Find("Root/BtnUpgrade").GetComponent<Button>();
        btnUpgrade.onClick.AddListener(() => OnUpgradeClick());

        txtName = transform.Find("Root/Name").GetComponent<Text>();
        txtLevel = transform.Find("Root/Level").GetComponent<Text>();
        txtDesc = transform.Find("Root/Desc").GetComponent<Text>();
        txtCost = transform.Find("Root/BtnUpgrade/Cost").GetComponent<Text>();

        imgUpgrade = transform.Find("Root/BtnUpgrade").GetComponent<Image>();
        shaUpgrade = transform.Find("Root/BtnUpgrade").GetComponent<Shadow>();

        modelRoot = transform.Find("Root/ModelRoot");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Resets the root to full scale on every open, whatever scale it was left at.
        root.localScale = Vector3.one;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        effectCtrl.GetEffect(root.gameObject);

        Refresh();
        // Runs after Refresh, so the looked-up name overrides the name text; a null lookup keeps
        // whatever text is already there.
        if (LanMgr.GetLanByKey(58) != null)
        {
            txtName.text = LanMgr.GetLanByKey(58);
        }
    }

    protected override void InitMsg()
    {
        base.InitMsg();
        this.RegisterMsg(FSMsgType.ClickUpgrade, SetTruck);
    }

    protected override void ClearMsg()
    {
        base.ClearMsg();
    }

    private void SetTruck(object[] _objs)
    {
        if (_objs == null)
            return;

        // Only the first argument is read, and it is cast straight to TruckInfo.
        curTruck = (TruckInfo)_objs[0];
        Refresh();
    }

    private void Refresh()
    {
        if (curTruck == null)
            return;

        // At max level only the level label changes and the button is hidden; colors and cost text
        // keep their last values.
        if (curTruck.CheckMax())
        {
            txtLevel.text = "Lv" + curTruck.Level;
            btnUpgrade.gameObject.SetActive(false);
        }
        else
        {
            // Uses <= so exact funds are enough: with cost 500, gold 500 gives true and gold 499
            // gives false, which disables the button, grays its material, drops its shadow and
            // dims both texts.
            bool _can = curTruck.GetUpgradeCost() <= CurrencyMgr.Instance.Gold;
            btnUpgrade.enabled = _can;

            // A null material puts the button back on the default UI material.
            imgUpgrade.material = _can ? null : Resources.Load<Material>("Material/Gray");
            shaUpgrade.enabled = _can;
            txtName.color = _can ? new Color(1, 1, 1, 1) : (Color)new Color32(146, 146, 146, 255);
            txtDesc.color = _can ? KTools.HexToColor(ColorMgr.SEAT_UNLOCK_IMG_ENABLE) : (Color)new Color32(170, 163, 163, 255);

            txtCost.text = curTruck.GetUpgradeCost().ToString();

            txtLevel.text = "Lv" + curTruck.Level;
            // Shows the button again in case an earlier Refresh at max level hid it.
            btnUpgrade.gameObject.SetActive(true);

        }
    }

    private void OnUpgradeClick()
    {
        if (curTruck != null)
        {
            if (curTruck.CheckMax())
            {
                FSGameTip.GetInstance().ShowTip(MsgType.LevelMax);
                return;
            }

            // Uses < here, matching the <= in Refresh, so gold exactly equal to the cost lets the
            // upgrade go through.
            if (CurrencyMgr.Instance.Gold < curTruck.GetUpgradeCost())
            {
                FSGameTip.GetInstance().ShowTip(MsgType.NoMoney);
            }
            else
            {
                curTruck.Upgrade();
                MsgCenter.SendMsg(FSMsgType.UpgradeSucc);
                // Stops further clicks from upgrading again while the pop tween runs.
                btnUpgrade.enabled = false;
                effectCtrl.ClearEffect();
                effectCtrl.GetEffect(btnUpgrade.gameObject);
                // Tweens the button scale from 0.3 to 1 over 0.4 seconds. SetUpdate(true) runs it
                // on unscaled time, so it still finishes when Time.timeScale is 0. On completion
                // it restores full scale and closes the window.
                DOTween.To(()=> 0.3f, (_value) => btnUpgrade.transform.localScale = Vector3.one * _value, 1f, 0.4f).SetUpdate(true)
                    .OnComplete(()=>
                {
                    btnUpgrade.transform.localScale = Vector3.one;
                    OnCloseClick();
                    
                });
                AudioMgr.PlayAudio("UpgradeOK");
            }
        }
    }

    private void OnCloseClick()
    {
        effectCtrl.ClearEffect();
        // CheckClose receives the root and a callback, and the callback is the step that actually
        // closes this window through UICtrl.
        effectCtrl.CheckClose(root.gameObject, ()=>UICtrl.CloseProgressWindow(TruckWindow.GetInstance()));
    }
}
