using I2.Loc;

/// <summary>
/// Texts by numeric key, read from I2's terms (the term is the key's number).
/// </summary>
public static class LanMgr
{
    public static string GetLanByKey(int key)
    {
        return LocalizationManager.GetTranslation(key.ToString());
    }
}
