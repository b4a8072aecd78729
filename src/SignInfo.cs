using System;
using UnityEngine;

/// <summary>
/// Pairs one daily sign-in entry with the state it is in.
/// </summary>
public class SignInfo {
	public RefSign refSign;
	public SignState signState;
	private const string SIGN_DAY_KEY = "SIGN_DAY";
	private const string SIGN_DATE_KEY = "SIGN_DATE";
	/// <summary>
	/// Days up to the saved count are signed; the next day can be signed unless one was signed today.
	/// </summary>
	public void Refresh() {
		int days = PlayerPrefs.GetInt(SIGN_DAY_KEY, 0);
		if (refSign.Index <= days) {
			signState = SignState.Signed;
		} else if (refSign.Index == days + 1 && PlayerPrefs.GetString(SIGN_DATE_KEY, "") != DateTime.Today.ToString("yyyyMMdd")) {
			signState = SignState.CanSign;
		} else {
			signState = SignState.Lock;
		}
	}
}
