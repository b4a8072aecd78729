using LorraVia.Bundles.Internal;

public class UpgradeMgr : Singleton<UpgradeMgr> {
	/// <summary>
	/// Upgrade entries grouped under an int key, one list per group.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<UpgradeInfo>> infoDic;
	public void Init() { }
	public void Clear() { }
	private void InitMsg() { }
	private void ClearMsg() { }
	private void InitDic() { }
	public System.Collections.Generic.List<UpgradeInfo> GetInfoList(UsingType type) { return null; }
	/// <summary>
	/// Value of one upgrade type within the group it applies to.
	/// </summary>
	public float GetValue(UsingType usingType, UpgradeType upgradeType) { return 0f; }
	/// <summary>
	/// Level of the upgrade with this table index; 0 when there is none.
	/// </summary>
	public int GetLevel(int index) {
		foreach (var list in infoDic.Values)
			foreach (UpgradeInfo info in list)
				if (info.refUpgrade.Index == index)
					return info.Level;
		return 0;
	}
}
