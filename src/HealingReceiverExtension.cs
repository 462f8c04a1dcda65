/*
 * Heals any IHealingReceiver. Hit points rise by the amount and are capped at the maximum, and
 * listeners get the capped value.
 */
using UnityEngine;

public interface IHealingReceiver : IDamageReceiver {
    void OnHealingReceived(int actualHitPoints, int healAmount);
}

public static class HealingReceiverExtension {
    public static void Heal(this IHealingReceiver receiver, int healingAmount) {
        receiver.HitPoints += healingAmount;
        if (receiver.HitPoints >= receiver.MaxHitPoints) {
            receiver.HitPoints = receiver.MaxHitPoints;
        }

        // Reports the requested amount, not the amount actually restored: healing 90 of 100 by 30
        // reports 30.
        receiver.OnHealingReceived(receiver.HitPoints, healingAmount);
    }
}
