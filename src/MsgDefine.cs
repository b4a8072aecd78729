/// <summary>
/// Int ids on the message center. Names that mean the same message share one value.
/// </summary>
public static class MsgDefine
{
    // 世界
    public const int REFRESH_WORLD = 1;
    public const int CORE_SAVE_GAME = 2;

    // 加成
    public const int BOOST_REFRESH = 10;
    public const int BOOST_HIDE_FLY_REWARD = 11;
    public const int UI_SHOW_FLY_REWARD = 12;
    public const int ADBOARD_REFRESH = 13;
    public const int AD_REWARD_IS_CLICK = 14;
    public const int ADROLLHIRE_CREATE = 15;
    public const int AD_STAFF_IS_CLICK = 16;

    // 顾客
    public const int CUSTOMER_COLLECT_DIAMOND = 20;
    public const int CUSTOMER_REFRESH_DURATION = 21;
    /// <summary>
    /// This name has the same value as REFRESH_WORLD, so a listener on either name gets the other's
    /// sends, because MsgCenter keys handlers by the boxed int.
    /// </summary>
    public const int CUSTOMER_REFRESH_WORLD = REFRESH_WORLD;
    public const int CUSTOMER_REMOVE = 22;
    public const int CUSTOMER_UNLOCK_SEAT = 23;
    public const int CUSTOMER_REVIEWER = 24;

    // 镜头
    public const int CAMERA_FOCUS = 600;
    public const int CAMERA_GUIDE_FINISH = 601;
    public const int CAMERA_BORDER = 602;
    public const int CAMERA_LOOK_AT = 603;
    public const int INPUT_DOWN = 604;
    public const int INPUT_DRAG = 605;
    public const int INPUT_UP = 606;

    // 升级、任务
    public const int UPGRADE_AD_USED = 500;
    public const int MISSION_CHANGE = 501;
    public const int MISSION_ADD_RATE = 502;
}
