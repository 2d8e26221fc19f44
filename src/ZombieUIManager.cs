using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ZombieUIManager : MonoBehaviour {

	public static ZombieUIManager instance;
	public Text enemyHealth;
	public GameObject missionCompletePanel;

	void Awake()
	{
		instance = this;
	}

	// Runs on the dying zombie, which is destroyed 5 s later, so the wait stays shorter.
	public IEnumerator MissionComplete()
	{
		yield return new WaitForSeconds(2);
		missionCompletePanel.SetActive(true);
		GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gamePlayerLevelKey, 1);
	}
}
