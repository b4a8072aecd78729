/// <summary>
/// Staff ids, on the same message center as MsgDefine.
/// </summary>
public static class EventID
{
    public const int REFRESH_WORLD = MsgDefine.REFRESH_WORLD;
    public const int WORKER_REFRESH = MsgDefine.REFRESH_WORLD;
    public const int RESTAURANT_UNLOCK = 30;
    public const int WORKER_UPDATE = 31;
    public const int WORKER_MOVE = 32;
    public const int WAITER_UPDATE = 33;
    public const int ROBBER_ATTACK_MANAGER = 34;
    public const int HIDE_MONEY_VIEW = 35;
    public const int INIT_BATTLE = 36;
}
