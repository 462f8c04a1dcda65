/*
 * Homing bullet. It picks a target and, while that target exists, turns its up axis toward it
 * before moving like a plain bullet.
 */
using UnityEngine;

public class BulletMovementFollower : BulletMovement {

    EnemyBody target;

    protected override void Update() {
        // A destroyed target compares equal to null in Unity, so a new target is searched for.
        if (target == null) {
            target = FindTarget();
        }

        if (target != null) {
            // With forward fixed to +Z, the rotation stays in the 2D plane and points local up at
            // the target.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, target.transform.position - transform.position);
        }

        base.Update();
    }

    EnemyBody FindTarget() {
        EnemyBody[] enemies = FindObjectsOfType<EnemyBody>();
        EnemyBody candidate = null;
        // Enemies 10000 or more units from the origin are never chosen.
        float nearestDistance = 10000f;
        for (int i = 0; i < enemies.Length; i++) {
            // Distance is measured from the world origin, not from the bullet, so the enemy
            // nearest the centre wins.
            var distance = Vector3.Distance(enemies[i].transform.position, Vector3.zero);
            if (distance < nearestDistance) {
                candidate = enemies[i];
                nearestDistance = distance;
            }
        }
        return candidate;
    }
}
