/// <summary>
/// A helper hand of the serving line and the upgrade that owns it.
/// </summary>
public class CaptainInfo
{
    public int upgradeID;
    public CaptainProxy captain;
}
