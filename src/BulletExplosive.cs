/*
 * Replaces single-target damage with area damage. On trigger, every collider on the Enemy layer
 * within radius of the struck collider's position takes the rounded bullet damage.
 */
using UnityEngine;

public class BulletExplosive : BulletAttack
{
    [SerializeField] float radius;

    protected override void OnTriggerEnter2D(Collider2D collider) {
        Vector2 circlePosition = new Vector2(collider.transform.position.x, collider.transform.position.y);
        // The mask 1 << layer index limits the overlap test to the Enemy layer.
        Collider2D[] detectedColliders = Physics2D.OverlapCircleAll(circlePosition, radius, 1 << LayerMask.NameToLayer("Enemy"));

        foreach(var coll in detectedColliders) {
            var body = coll.GetComponent<BodyComponent>();
            body.DealDamage(Mathf.RoundToInt(this.BulletBaseDamage * BulletDamageMultiplier));
        }
    }
}
