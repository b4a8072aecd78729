using LorraVia.Bundles.Internal;

/// <summary>
/// Holds the current score and the best score reached so far.
/// </summary>
public class ScoreMgr : Singleton<ScoreMgr> {
	private int m_score;
	private int m_bestScore;
	public int Score { get; set; }
	public int BestScore { get; set; }
	public void Init() { }
	public void Clear() { }
}
