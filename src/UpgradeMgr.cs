/*
 * Groups every RefUpgrade entry into UpgradeInfo lists keyed by its UsingType and answers value
 * and level lookups from them; Init must run first, since only it builds infoDic.
 */
using LorraVia.Bundles.Internal;

public class UpgradeMgr : Singleton<UpgradeMgr> {
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<UpgradeInfo>> infoDic;
	public void Init() {
		InitDic();
		InitMsg();
	}
	public void Clear() {
		ClearMsg();
	}
	private void InitMsg() { }
	private void ClearMsg() { }
	private void InitDic() {
		infoDic = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<UpgradeInfo>>();
		foreach (RefUpgrade refUpgrade in RefUpgrade.cacheMap.Values) {
			if (!infoDic.ContainsKey((int)refUpgrade.UsingType))
				infoDic[(int)refUpgrade.UsingType] = new System.Collections.Generic.List<UpgradeInfo>();
			infoDic[(int)refUpgrade.UsingType].Add(new UpgradeInfo(refUpgrade, GameMgr.Instance.AtWorld));
		}
	}
	/// <summary>
	/// A using type with no upgrades throws KeyNotFoundException, since the indexer is used.
	/// </summary>
	public System.Collections.Generic.List<UpgradeInfo> GetInfoList(UsingType type) { return infoDic[(int)type]; }
	public float GetValue(UsingType usingType, UpgradeType upgradeType) {
		// The first matching upgrade type wins; if none matches, the result is 0.
		foreach (UpgradeInfo info in GetInfoList(usingType))
			if (info.refUpgrade.UpgradeType == upgradeType)
				return info.GetValue();
		return 0f;
	}
	/// <summary>
	/// Level of the upgrade with this table index; 0 when there is none.
	/// </summary>
	public int GetLevel(int index) {
		// Scans every group, since the index is not a dictionary key.
		foreach (var list in infoDic.Values)
			foreach (UpgradeInfo info in list)
				if (info.refUpgrade.Index == index)
					return info.Level;
		return 0;
	}
}
