/*
 * Fires one bullet prefab from this transform, limited by a delay. Each SpawnBullet call
 * recomputes speed, damage and reload multipliers from the nearest AttackComponent and
 * BulletFormation up the hierarchy. If the scaled delay has passed, it instantiates the bullet
 * under the enemies container and passes it the speed and damage multipliers. Optional child
 * animation and particles play with each shot.
 */
using UnityEngine;

public class BulletSpawner : MonoBehaviour
{
    [SerializeField] BulletBase Bullet;
    
    [SerializeField] float BulletSpawnDelay = 0.5f;
    /// <summary>
    /// Starts at 0, so the first shot comes once Time.time exceeds the scaled delay.
    /// </summary>
    float lastBulletSpawnTime;
    ShootAnimation shootAnimation;
    ParticleSystem particles;

    float reloadSpeedMultiplier = 1f;
    float bulletSpeedMultiplier = 1f;
    float damageMultiplier = 1f;

    void Start() {
        ObjectUtils.CheckIfNull(Bullet, "bullet", this);
        shootAnimation = GetComponentInChildren<ShootAnimation>();
        particles = GetComponentInChildren<ParticleSystem>();
    }

    void UpdateMultipliers() {
        // Reset to 1 before multiplying, so values don't build up across calls.
        reloadSpeedMultiplier = bulletSpeedMultiplier = damageMultiplier = 1f;
        var attackComponent = this.GetComponentInParent<AttackComponent>();
        var bulletFormation = this.GetComponentInParent<BulletFormation>();

        if (attackComponent != null) {
            // Each value is the product of both sources: attack 1.5 and formation 2 give 3.
            bulletSpeedMultiplier *= attackComponent.BulletSpeedMultiplier;
            damageMultiplier *= attackComponent.DamageMultiplier;
            reloadSpeedMultiplier *= attackComponent.ReloadSpeedMultiplier;
        }

        if (bulletFormation != null) {
            bulletSpeedMultiplier *= bulletFormation.BulletSpeedMultiplier;
            damageMultiplier *= bulletFormation.DamageMultiplier;
            reloadSpeedMultiplier *= bulletFormation.ReloadSpeedMultiplier;
        }
    }

    public void SpawnBullet() {
        // Multipliers are read at each attempt, so a buff counts only while it lasts.
        UpdateMultipliers();
        // The reload multiplier scales the delay itself, so values below 1 fire faster: a delay of
        // 0.5 times 0.5 allows a shot every 0.25 seconds.
        if (lastBulletSpawnTime + BulletSpawnDelay * reloadSpeedMultiplier < Time.time) {
            CreateBullet();
            // The timer is set even when CreateBullet returns early because the prefab is missing.
            lastBulletSpawnTime = Time.time;
        }
    }

    void CreateBullet() {
        if (Bullet == null) {
            Debug.LogWarning("No bullet set!", this);
            return;
        }
        var bullet = Instantiate(Bullet, transform.position, transform.rotation);
        // EnemiesContainer.Instance must exist before any shot.
        bullet.transform.parent = EnemiesContainer.Instance.transform;

        var movement = bullet.GetComponent<BulletMovement>();
        if (movement != null) {
            // Bullets without these components keep their own default multipliers.
            movement.BulletSpeedMultiplier = this.bulletSpeedMultiplier;
        }

        var attack = bullet.GetComponent<BulletAttack>();
        if (attack != null) {
            attack.BulletDamageMultiplier = this.damageMultiplier;
        }

        if (shootAnimation != null) {
            shootAnimation.PlayShotAnimation();
        }

        if (particles != null) {
            particles.Play();
        }
    }

    private void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        // Draws the firing direction, local up, in the editor while the object is selected.
        Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.up);
    }
}
