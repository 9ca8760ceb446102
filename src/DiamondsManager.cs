/*
 * Keeps the score and diamond counters for one run, plus the totals stored in PlayerPrefs under
 * numTotalDiamonds and bestScore. Awake loads those totals, and every change is pushed on to
 * UIManager, ShareManager and LeadersManager.
 */
using UnityEngine;

public class DiamondsManager : MonoBehaviour {
    
	public static DiamondsManager Instance;

	[HideInInspector]
	public int bestScore = 0;
	[HideInInspector]
	public int lastScore = 0;
    
    [HideInInspector]
	public int numTotalDiamonds;
	[HideInInspector]
	public int numCurrentDiamonds;
    [HideInInspector]
    public int currentScore;
	[HideInInspector]
	public int diamondsInCurrSession;
	public bool testNyllifySaves = false;

	void Awake()
	{
		Instance = this;
		if (testNyllifySaves)
		{
			PlayerPrefs.DeleteAll();
		}
        numTotalDiamonds = PlayerPrefs.GetInt("numTotalDiamonds", 0);
		bestScore = PlayerPrefs.GetInt("bestScore",0);
	}

	public void SaveTotalDiamonds()
	{
		PlayerPrefs.SetInt("numTotalDiamonds", numTotalDiamonds);
	}

	/// <summary>
	/// A single-diamond pickup only updates the in-memory total. A count above 1 also writes it to
	/// PlayerPrefs; smaller adds wait for SaveTotalDiamonds or NyllifyCurrentDiamonds to be
	/// persisted. Passing false keeps the diamonds out of the session tally.
	/// </summary>
	public void AddDiamond(int count, bool updateDiamondsInSession = true)
	{
		if (updateDiamondsInSession)
		{
			diamondsInCurrSession += count;
		}
		numTotalDiamonds+=count;
		UIManager.Instance.DiamondsLabelUpdate (numTotalDiamonds);
		if (count > 1)
		{
			PlayerPrefs.SetInt("numTotalDiamonds", numTotalDiamonds);
		}
	}
	
	public void AddScore()
	{
        currentScore++;
		UIManager.Instance.UpdateScoreLabel (currentScore);
		ShareManager.Instance.SetGamePointsValue (currentScore);
	}

	/// <summary>
	/// Ends a run. It first shows the session diamonds. With p_withSave it updates bestScore (for
	/// example, 12 beating 9 saves and reports 12) and lastScore. In every case it saves the total
	/// before zeroing the run counters.
	/// </summary>
	public void NyllifyCurrentDiamonds(bool p_withSave = true)
	{
		UIManager.Instance.CurrSessionDiamondsUpdate (diamondsInCurrSession);
		diamondsInCurrSession = 0;
		if(p_withSave)
		{
			if(currentScore > bestScore)
			{
				bestScore = currentScore;
				PlayerPrefs.SetInt("bestScore", bestScore);
				LeadersManager.Instance.ReportScore(bestScore);
			}
			lastScore = currentScore;
		}
		PlayerPrefs.SetInt("numTotalDiamonds", numTotalDiamonds);
        numCurrentDiamonds = 0;
        currentScore = 0;
	}
}
