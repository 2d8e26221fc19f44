// Replacement for the shooting kit's bullet (outside code), written from its callers: where the shot
// was fired and the damage it carries.
using UnityEngine;

public class AS_Bullet
{
	public Vector3 pointShoot;
	public int Damage;
}
