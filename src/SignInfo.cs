/// <summary>
/// Pairs one daily sign-in entry with the state it is in.
/// </summary>
public class SignInfo {
	public RefSign refSign;
	public SignState signState;
	public void Refresh() { }
}
