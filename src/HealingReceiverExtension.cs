using UnityEngine;

public interface IHealingReceiver : IDamageReceiver {
    void OnHealingReceived(int actualHitPoints, int healAmount);
}

public static class HealingReceiverExtension {
    public static void Heal(this IHealingReceiver receiver, int healingAmount) {
        // Overheal is clamped to the maximum; listeners still see the full requested amount.
        receiver.HitPoints += healingAmount;
        if (receiver.HitPoints >= receiver.MaxHitPoints) {
            receiver.HitPoints = receiver.MaxHitPoints;
        }

        receiver.OnHealingReceived(receiver.HitPoints, healingAmount);
    }
}
