/// <summary>
/// Overrides four BaseWindowWrapper hooks with empty bodies, so it adds no behavior of its own.
/// </summary>
public class PauseWindow : BaseWindowWrapper<PauseWindow>
{
    protected override void InitCtrl()
    {

    }

    protected override void OnOpen()
    {

    }

    protected override void InitMsg()
    {

    }

    protected override void ClearMsg()
    {

    }
}
