/// <summary>
/// Defines shared game vocabulary: a broadcast callback that takes any number of object arguments,
/// including none, plus enums for game, battle, customer, worker and mission states, boosts,
/// currencies, rewards, messages and UI options.
/// </summary>
public delegate void BroadcastCallBack(params object[] _objs);

public enum BattleState {

    Wait, Game, Pause, WaitRevive, GameOver,
}

public enum BoostType
{

    /// <summary>
    /// Multiplier boosts come first, valued 0 to 8, and None is 9, so a default BoostType value is
    /// Boost_x2, not None.
    /// </summary>
    Boost_x2,
    Boost_x4,
    Boost_x5,

    Boost_x10,
    Boost_x20,
    Boost_x50,

    Boost_x100,
    Boost_x500,
    Boost_x1000,

    None,
    Doller,
    Anger,
    Work,
    Refresh,
}

public enum BreederState {

    None, MoveToGet, Get, MoveToPut, Put, Idle
}

public enum CurrencyType {

    Gold, Diamond
}

public enum CustomerState
{

    /// <summary>
    /// Values follow declaration order, so MoveOut is 4 and MoveOut2 is 7.
    /// </summary>
    None, MoveToSeat, WaitFood, Eat, MoveOut, MoveToMid, WaitGetGain, MoveOut2, Idle,
}

public enum GameState
{

    None, Loading, Main, Battle,GameOver
}

public enum MachiningType {

    Cut, Dusting, Fry, Tomato,
    BURGER_BASE, KFC_BASE, BURGER_POULET, KFC_PACK, BURGER_GARNISH
}

public enum MissionState
{

    CanUse, InUse, Finish
}

public enum MissionType {

    UnlockLine, UpgradeLine, UpgradeWorker, UpgradeCar, UnlockCar,Sell,Process
}

public enum MsgType { 
    NoMoney, LevelMax,NoAD,NotUnlockRestaurant,NoDiamond,
    /// <summary>
    /// This member takes the value of MsgDefine.REFRESH_WORLD, which must be an int constant. If it
    /// is 0 to 4, it shares a value with an earlier member.
    /// </summary>
    Event_游戏启动游戏 = MsgDefine.REFRESH_WORLD
}

public enum OpenAnimType
{
    None, Position, Scale, Alpha, ScaleAndAlpha, Custom,
}

public enum RewardType {
    Coin, Item
}

public enum WorkerState
{
    IDLE, MOVEING, WAITING, UP, DOWN, SET, FINISH
}

public enum UsingType
{
    Worker, Waiter
}

public enum UpgradeType
{
    Count, Capacity
}

public enum UnlockState
{
    Lock, Unlock
}

public enum SignState
{
    Lock, CanSign, Signed
}

public enum MachiningState
{
    IDLE
}

public enum DataType
{
    PRODUCTION, COOK
}

public enum BigNumberUnitType
{
    Normal
}

public enum FSMsgType
{
    UpgradeSucc, FinishGuide, ClickUpgrade
}

public enum UIEffectType
{
    CommonWindow
}

public enum NewbieType
{
    FirstTouch, SecondTouch, ThirdTouch
}

public enum AdPosDefine
{
    REWARD, STAFF, UPGRADE
}
