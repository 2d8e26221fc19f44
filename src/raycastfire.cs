/*
 * Switches on its blood impact object when BloodImpact is called.
 */
using UnityEngine;

public class raycastfire : MonoBehaviour {

	public GameObject bloodImpact;

	public void BloodImpact()
	{
		bloodImpact.SetActive(true);
	}
}
