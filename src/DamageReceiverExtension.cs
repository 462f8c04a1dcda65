/*
 * Shared damage rule for any IDamageReceiver. Hit points drop by the damage but not below zero,
 * listeners get the new value, and death is signalled when zero is reached.
 */
using UnityEngine;

// Interface for extension.
public interface IDamageReceiver {
    int HitPoints { get; set; }
    int MaxHitPoints { get; }

    void OnDamageReceived(int actualHitPoints, int damageDealt);

    void OnDeath();
}

// Extension for IDamageReceiver interface (for BodyComponent)
public static class DamageReceiverExtension {
    public static void DealDamage(this IDamageReceiver receiver, int damage) {
        // With 30 hit points and 50 damage, the result is 0, not -20, and the full 50 is still
        // reported.
        receiver.HitPoints = Mathf.Max(0, receiver.HitPoints - damage);
        receiver.OnDamageReceived(receiver.HitPoints, damage);
        if (receiver.HitPoints == 0) {
            receiver.OnDeath();
        }
    }
}
