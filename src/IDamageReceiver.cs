public interface IDamageReceiver
{
    int HitPoints { get; set; }
    int MaxHitPoints { get; }
    void OnDeath();
    /// <summary>
    /// The values passed are the hit points after the hit and the damage dealt.
    /// </summary>
    void OnDamageReceived(int actualHitPoints, int damageDealt);
}
