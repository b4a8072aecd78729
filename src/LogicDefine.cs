/// <summary>
/// Arguments arrive untyped, so handlers must cast each by position.
/// </summary>
public delegate void BroadcastCallBack(params object[] _objs);

public enum BattleState {

    Wait, Game, Pause, WaitRevive, GameOver,
}

/// <summary>
/// The underlying int is declaration order (Boost_x2 is 0, Boost_x1000 is 8), not the multiplier,
/// so never cast to get a factor.
/// </summary>
public enum BoostType
{

    Boost_x2,
    Boost_x4,
    Boost_x5,

    Boost_x10,
    Boost_x20,
    Boost_x50,

    Boost_x100,
    Boost_x500,
    Boost_x1000,
}

public enum BreederState {

    None, MoveToGet, Get, MoveToPut, Put
}

public enum CurrencyType {

    Gold, Diamond
}

public enum CustomerState
{

    None, MoveToSeat, WaitFood, Eat, MoveOut, MoveToMid, WaitGetGain, MoveOut2,
}

public enum GameState
{

    None, Loading, Main, Battle,GameOver
}

public enum MachiningType {

    Cut, Dusting, Fry, Tomato
}

public enum MissionState
{

    CanUse, InUse, Finish
}

public enum MissionType {

    UnlockLine, UpgradeLine, UpgradeWorker, UpgradeCar, UnlockCar,Sell,Process
}

public enum MsgType { 
    NoMoney, LevelMax,NoAD,NotUnlockRestaurant,NoDiamond
}

public enum OpenAnimType
{
    None, Position, Scale, Alpha, ScaleAndAlpha, Custom,
}

public enum RewardType {
    Coin, Item
}
