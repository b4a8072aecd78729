using UnityEngine;

/// <summary>
/// The newbie guide: its touch steps (NewbieType) are finished in order. The step reached is saved,
/// and each finished step is sent as FSMsgType.FinishGuide with that NewbieType.
/// </summary>
public class NewbieCtrl
{
    private const string NEWBIE_STEP = "NEWBIE_STEP";

    private static NewbieCtrl instance;

    public static NewbieCtrl GetInstance()
    {
        if (instance == null)
        {
            instance = new NewbieCtrl();
        }
        return instance;
    }

    /// <summary>
    /// Finishes the step the guide waits on; nothing once the last step is done.
    /// </summary>
    public void CallFinishGuideInvoke()
    {
        int step = PlayerPrefs.GetInt(NEWBIE_STEP, 0);
        if (step > (int)NewbieType.ThirdTouch)
            return;
        PlayerPrefs.SetInt(NEWBIE_STEP, step + 1);
        MsgCenter.SendMsg(FSMsgType.FinishGuide, (NewbieType)step);
    }
}
