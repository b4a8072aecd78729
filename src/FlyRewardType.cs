/// <summary>
/// Names three kinds of flying reward, valued 0 to 2 by default.
/// </summary>
public enum FlyRewardType { 
    Coin,DoubleGain,Boost
}
