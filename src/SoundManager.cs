/*
 * Holds the rank-up clip, reached through the last-awoken static instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public AudioClip rankSound;

	void Awake()
	{
		instance = this;
	}
}
