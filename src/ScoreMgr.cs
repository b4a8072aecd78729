/*
 * Keeps the current score and a best score saved in PlayerPrefs; Init reloads the best and resets
 * the score.
 */
using LorraVia.Bundles.Internal;
using UnityEngine;

public class ScoreMgr : Singleton<ScoreMgr> {
	private const string BEST_SCORE = "BEST_SCORE";
	private int m_score;
	private int m_bestScore;
	public int Score {
		get { return m_score; }
		set {
			m_score = value;
			// Only a strictly higher score saves: with a best of 50, a score of 50 writes nothing.
			if (m_score > m_bestScore) {
				BestScore = m_score;
			}
		}
	}
	public int BestScore {
		get { return m_bestScore; }
		set {
			m_bestScore = value;
			PlayerPrefs.SetInt(BEST_SCORE, value);
		}
	}
	public void Init() {
		m_score = 0;
		m_bestScore = PlayerPrefs.GetInt(BEST_SCORE, 0);
	}
	public void Clear() { }
}
