/*
 * Health holder for damageable objects. Start fills hit points from the serialized maximum. The
 * damage extension calls OnDamageReceived and OnDeath, which raise events for listeners such as
 * DropperComponent and EnemyManager.
 */
using UnityEngine;

public class BodyComponent : MonoBehaviour, IDamageReceiver {

    [SerializeField] protected int maxHitPoints = 100;

    public virtual int HitPoints { get; set; }
    public virtual int MaxHitPoints { get; protected set; }

    public delegate void DeathEventHandler(BodyComponent sender);
    public delegate void DamageReceivedEventHandler(int actualHealth, int damageReceived);

    public event DeathEventHandler Death;
    public event DamageReceivedEventHandler DamageReceived;

    void Start() {
        // Until Start runs, HitPoints and MaxHitPoints both read 0.
        HitPoints = maxHitPoints;
        MaxHitPoints = maxHitPoints;
    }

    public virtual void OnDeath() {
        if (Death != null) {
            // Listeners run before the destroy below, so they can still read this object's
            // position.
            Death(this);
        }

        // In case if we call death, but forget destroy object.
        Destroy(gameObject);
    }

    public virtual void OnDamageReceived(int actualHitPoints, int damageDealt) {
        if (DamageReceived != null) {
            DamageReceived(actualHitPoints, damageDealt);
        }
    }
}
