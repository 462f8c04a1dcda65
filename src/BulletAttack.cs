/*
 * Deals this bullet's damage, base times multiplier rounded to an integer, to any BodyComponent
 * its trigger touches.
 */
using UnityEngine;

public class BulletAttack : MonoBehaviour {

    [SerializeField] protected float BulletBaseDamage;
    [HideInInspector] public float BulletDamageMultiplier = 1.0f;

    protected virtual void OnTriggerEnter2D(Collider2D collider) {
        var damageable = collider.GetComponent<BodyComponent>();
        if (damageable != null) {
            // Base 10 with multiplier 1.25 gives 12.5, which RoundToInt turns into 12, since
            // halves go to the even number.
            damageable.DealDamage(Mathf.RoundToInt(this.BulletBaseDamage * BulletDamageMultiplier));
        }
    }
}
