/// <summary>
/// Panel ids, on the same message center as MsgDefine.
/// </summary>
public static class NotificationNames
{
    /// <summary>
    /// Both panel names are REFRESH_WORLD itself, so a world refresh reaches panels listening on
    /// either one.
    /// </summary>
    public const int UI_BIANHUAN = MsgDefine.REFRESH_WORLD;
    public const int UI_CHENGONG = MsgDefine.REFRESH_WORLD;
    /// <summary>
    /// Ids 40 to 52 belong to panels only and stay clear of MsgDefine's ranges.
    /// </summary>
    public const int TIP_BEGINCOUNTER = 40;
    public const int TIP_BEGINCOUNTER2 = 41;
    public const int MAP_BEGINCOUNTER = 42;
    public const int MAP_BEGINCOUNTER2 = 43;
    public const int DOUBLEREWARDS_BEGINCOUNTER = 44;
    public const int DOUBLEREWARDS_BEGINCOUNTER2 = 45;
    public const int DOUBLEREWARDS_BEGINCOUNTER3 = 46;
    /// <summary>
    /// This has the same value as BOOST_REFRESH, so a boost refresh send reaches listeners on this
    /// name.
    /// </summary>
    public const int DOUBLEREWARDS_REFRESHCOUNTER = MsgDefine.BOOST_REFRESH;
    public const int UI_CHANGEMISSION = 50;
    public const int UI_RESETMISSION = 51;
    public const int UI_REFRESHMISSION = 52;
}
