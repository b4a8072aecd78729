/// <summary>
/// A production formula: its id, the materials its pieces depend on (cycled over the pieces) and the
/// product it makes.
/// </summary>
public class ProductionFormula
{
    public int unique;

    public MachiningType[] dependMats;

    public string target;
}
