/// <summary>
/// Body that can also be healed. The Heal extension caps hit points at the maximum and then calls
/// OnHealingReceived, which raises HealingReceived for listeners.
/// </summary>
public class BodyHealableComponent : BodyComponent, IHealingReceiver {

    public delegate void HealingEventHandler(int actualHitPoints, int healAmount);

    public event HealingEventHandler HealingReceived;

    public virtual void OnHealingReceived(int actualHitPoints, int healAmount) {
        if (HealingReceived != null) {
            HealingReceived(actualHitPoints, healAmount);
        }
    }
}
