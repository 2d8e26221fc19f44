// Replacement for the shooting kit's bullet (outside code), written from its callers: the damage it
// carries.
public class AS_Bullet
{
	public int Damage;
}
