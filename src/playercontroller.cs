/*
 * An empty player component; Scenes hangs the gun under it.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour {
}
