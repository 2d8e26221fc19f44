/*
 * Converts each bullet hit on its capsule collider into integer damage on a DamageManager, then
 * plays hit audio and runs the base hit handling.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
public class Hit_Body : AS_BulletHiter {
    public int Suffix;
    public DamageManager damageManage;
    public float DamageMult=1;
    // Use this for initialization
    void Start() {
        if (damageManage == null)
        {
            damageManage = RootObject.GetComponent<DamageManager>();
        };
    }

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (damageManage)
        {
            // The cast truncates, e.g. Damage 25 × DamageMult 1.5 = 37.5 gives 37.
            int DamageShot = (int)(bullet.Damage * DamageMult);
            damageManage.ApplyDamage(DamageShot);

        }
        AddAudio(hit.point);
        base.OnHit(hit, bullet);
       
    }

}
