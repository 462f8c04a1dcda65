public interface IHealingReceiver
{
    int HitPoints { get; set; }
    int MaxHitPoints { get; }
    /// <summary>
    /// The values passed are the hit points after healing and the amount healed.
    /// </summary>
    void OnHealingReceived(int actualHitPoints, int healAmount);
}
