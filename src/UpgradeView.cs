using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级视图
/// </summary>
public class UpgradeView
{
    /// <summary>
    /// 视图项
    /// </summary>
    private GameObject itemGO;

    /// <summary>
    /// 升级数据
    /// </summary>
    private UpgradeInfo info;

    /// <summary>
    /// 图标
    /// </summary>
    private Image imgIcon;

    /// <summary>
    /// 标题
    /// </summary>
    private Text txtTitle;

    /// <summary>
    /// 描述
    /// </summary>
    private Text txtDesc;

    /// <summary>
    /// 升级按钮
    /// </summary>
    private Button btnUpgrade;

    /// <summary>
    /// 看AD按钮
    /// </summary>
    private Button btnAD;

    /// <summary>
    /// 花费
    /// </summary>
    private Text txtCost;

    /// <summary>
    /// 等级
    /// </summary>
    private Text txtLevel;

    /// <summary>
    /// 进度填充
    /// </summary>
    private Image imgFill;

    /// <summary>
    /// 数值
    /// </summary>
    private Text txtValue;

    /// <summary>
    /// 箭头
    /// </summary>
    private Image imgValue;

    /// <summary>
    /// 升级按钮背景
    /// </summary>
    private Image imgUpgrade;

    /// <summary>
    /// 升级按钮阴影
    /// </summary>
    private Shadow shaUpgrade;

    public UpgradeView(GameObject itemGO, UpgradeInfo info)
    {
        this.itemGO = itemGO;
        this.info = info;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {

    }

    /// <summary>
    /// 启用AD
    /// </summary>
    public void EnableAD(bool enable)
    {

    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {

    }

    /// <summary>
    /// 尝试升级
    /// </summary>
    private void TryUpgrade()
    {

    }

    /// <summary>
    /// AD按钮点击
    /// </summary>
    private void OnADClick()
    {

    }

    /// <summary>
    /// AD观看成功
    /// </summary>
    private void SuccessAD()
    {

    }

    /// <summary>
    /// 获取按钮提示点
    /// </summary>
    public Transform GetBtnPoint()
    {
        // Callers must handle a null return here.
        return null;
    }
}
