/*
 * Plays the SoundManager's rank clip once on this object's own AudioSource.
 */
using UnityEngine;

public class AnimationSounds : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}

    public void PlayRankSound() {
        GetComponent<AudioSource>().PlayOneShot(SoundManager.instance.rankSound);
    }
}
