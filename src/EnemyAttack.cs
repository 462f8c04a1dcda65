/*
 * Fires its formation every frame while within MaxAttackDistance of the world origin. The
 * spawners' delays limit the actual firing rate.
 */
using UnityEngine;

public class EnemyAttack : AttackComponent {

    [SerializeField] float MaxAttackDistance = 10f;

    void Update() {
        var distance = Vector3.Distance(transform.position, Vector3.zero);
        if (distance < MaxAttackDistance) {
            currentFormation.Attack();
        }
    }
}
