/*
 * Groups the BulletSpawners among its children and fires them together. Each spawner reads these
 * multipliers alongside the AttackComponent's.
 */
using UnityEngine;

public class BulletFormation : MonoBehaviour {

    BulletSpawner[] spawners;

    public float BulletSpeedMultiplier = 1f;
    public float DamageMultiplier = 1f;
    public float ReloadSpeedMultiplier = 1f;

    void Start() {
        // The spawners are collected once, so spawners added later are not fired.
        spawners = GetComponentsInChildren<BulletSpawner>();
    }

    public void Attack() {
        foreach (var spawner in spawners) {
            spawner.SpawnBullet();
        }
    }
}
