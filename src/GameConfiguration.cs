/*
 * Keeps one persistent instance across scene loads and wraps Unity PlayerPrefs with static typed
 * getters and setters. The rest of the game reads and writes player data such as cash, gold, level
 * and settings through the shared key strings declared here. On first run, Awake seeds the
 * starting values by way of CheckForDefaultValues.
 */
using UnityEngine;

public class GameConfiguration : MonoBehaviour {
	
	public static GameConfiguration instance;
	public static string gameLevelTypeKey = "LevelType";
	public static string gamePlayerLevelKey = "playerLevel";
	public static string gameRankValueKey = "rankValue";
	public static string gameRankNumKey = "rank";
	public static string gameSoundKey = "sound";
	public static string gameMusicKey = "music";
	public static string gameCashKey = "dollars";
	public static string gameGoldKey = "goldBar";
	public static string gameEnergyKey = "energy";
	public static string gamePlayerXPKey = "playerXP";
	public static string gameSelectedWeapon = "selectedWeapon";
	public static string heliMission = "heali";
	public static string sceneLoadFromSlot = "saveSlot";
	public static string gamePlayerNameKey = "playerName";
	public static string userProfileIcon = "profileIcon";
	static string defaultValueKey = "default";

	void Awake()
	{
		if(!instance)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
		PlayerPrefs.SetString("isManualShoot","YES");
		CheckForDefaultValues();
	}

	void Start()
	{
	}

	void CheckForDefaultValues()
	{
		// A missing "default" key reads as 0, so the defaults are written only once; setting the
		// flag to 1 marks every later launch as already seeded.
		if(GetIntegerGameKeyValue(defaultValueKey).Equals(0))
		{
			SetIntegerGameKeyValue(defaultValueKey,1);
			AssignDefaultValues();
		}
	}

	void AssignDefaultValues()
	{

		SetIntegerGameKeyValue(gamePlayerLevelKey,1);
		SetIntegerGameKeyValue(gameGoldKey,5);
		// Music and sound start at 0, which PlayButtonSound treats as enabled.
		SetIntegerGameKeyValue(gameMusicKey,0);
		SetIntegerGameKeyValue(gameSoundKey,0);
		SetIntegerGameKeyValue(gameCashKey,300);
		SetIntegerGameKeyValue(gamePlayerXPKey,0);
	}

	public static float GetFloatGameKeyValue(string keyName)
	{
		return PlayerPrefs.GetFloat(keyName,0);
	}

	public static void SetFloatGameKeyValue(string keyName,float value)
	{
		PlayerPrefs.SetFloat(keyName,value);
	}

	public static string GetStringGameKeyValue(string keyName)
	{
		// A missing key returns the four-letter text "null", not a null reference.
		return PlayerPrefs.GetString(keyName,"null");
	}

	public static void SetStringGameKeyValue(string keyName,string value)
	{
		PlayerPrefs.SetString(keyName,value);
	}

	public static int GetIntegerGameKeyValue(string keyname)
	{	
		return PlayerPrefs.GetInt(keyname,0);
	}

	public static void SetIntegerGameKeyValue(string keyName,int value)
	{
		PlayerPrefs.SetInt(keyName,value); 

	}
	public static void SetVariableIntegerGameKeyValue(string keyName,int value)
	{
		// Adds the signed delta to the stored value and clamps the result at zero: a stored 3 with
		// a value of -5 writes -2, then 0.
		PlayerPrefs.SetInt(keyName,GetIntegerGameKeyValue(keyName) + value);

		if(GetIntegerGameKeyValue(keyName) <=0)
		{
			SetIntegerGameKeyValue(keyName,0);
		}

	}

	public static void SetGameObjectStatus(GameObject obj , bool val)
	{
		obj.SetActive(val);
	}

	public static void PlayButtonSound()
	{
		if(GetIntegerGameKeyValue(gameSoundKey).Equals(0))
		{
			// Looks up the object named ButtonClick on every call.
			GameObject.Find("ButtonClick").GetComponent<AudioSource>().Play();
		}
	}

	public static bool HasKey(string keyName)
	{
		return PlayerPrefs.HasKey(keyName);
	}
}
