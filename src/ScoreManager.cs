/*
 * Adds each kill's points to a running total and shows it with that kill's distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public Text txt_Score;
	int totalScore;

	public void AddScore(int score, float distance)
	{
		totalScore += score;
		txt_Score.text = totalScore + " (last kill at " + distance + " m)";
	}
}
