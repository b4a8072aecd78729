/// <summary>
/// Holds fixed UI colors as hex strings in #RRGGBBAA form, mostly paired per button kind as an IMG
/// background and a SHA edge color. Every value ends in FF, so every color is fully opaque.
/// </summary>
public class ColorMgr
{
    public const string UPGRADE_IMG_ENABLE = "#00C500FF"; //栗子+按钮背景

    public const string UPGRADE_SHA_ENABLE = "#2A9C35FF";    //栗子+按钮描边

    public const string FLOOR_UNLOCK_IMG_ENABLE = "#19AFFFFF";  //楼层解锁按钮背景
    public const string FLOOR_UNLOCK_SHA_ENABLE = "#0088FFFF";

    public const string FLOOR_UPGRADE_IMG_ENABLE = "#5D60FFFF"; //楼层升级按钮背景
    public const string FLOOR_UPGRADE_SHA_ENABLE = "#5153D9FF";

    public const string SEAT_UNLOCK_IMG_ENABLE = "#FF9D55FF";
    public const string SEAT_UNLOCK_SHA_ENABLE = "#E27D32FF";

    /// <summary>
    /// No button kind has its own disabled pair, so this grey pair is the only disabled background
    /// and edge.
    /// </summary>
    public const string IMG_DISABLE = "#B4B4B4FF"; //不可点击背景
    public const string SHA_DISABLE = "#848484FF";

    public const string ICON_ENABLE = "#5DBC90FF"; //图标颜色
    public const string ICON_DISABLE = "#BCBCBCFF";
    public const string ICON_NONE = "#606060FF";

    public const string WORLD_UI_IMG_ENABLE = "#5DDD00FF"; //世界空间ui按钮背景
    public const string WORLD_UI_SHA_ENABLE = "#1DAB46FF";   //世界空间ui按钮描边

    /// <summary>
    /// Unlike the pairs above, outline colors are split by state only, not into IMG and SHA.
    /// </summary>
    public const string OUTLINE_ENABLE = "#00FFFFFF";
    public const string OUTLINE_DISABLE = "#FFFFFFFF";

}
