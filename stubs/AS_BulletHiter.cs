// Replacement for the shooting kit's hit zone base (outside code), written from its callers.
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour
{
	public GameObject RootObject;
	public AudioClip[] Sounds;

	void Awake()
	{
		if (RootObject == null)
		{
			RootObject = transform.root.gameObject;
		}
	}

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
	}

	// Plays one of its hit clips at the point.
	public void AddAudio(Vector3 point)
	{
		if (Sounds != null && Sounds.Length > 0)
		{
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], point);
		}
	}
}
