using I2.Loc;

/// <summary>
/// Tips that confirm an action, shown through FSGameTip.
/// </summary>
public static class OpenTipMsg
{
    /// <summary>
    /// "Boost xN started": N is the running multiple of that boost.
    /// </summary>
    public static void OpenBoostSuccess(BoostType type)
    {
        FSGameTip.GetInstance().ShowTip(string.Format(LocalizationManager.GetTranslation("BoostSucess"), BoostMgr.Instance.GetTimer(type).multiple));
    }
}
