/// <summary>
/// Empty base for the interfaces a GUI reads player state through: health, currency and per-player
/// operations, each with an event raised when the values shown may have changed.
/// </summary>
public interface IGUIPlayerInterface
{
}

public interface IGUIPlayerHealth : IGUIPlayerInterface
{
    event System.Action<IGUIPlayerHealth> OnHealthChanged;
    int HitPoints { get; }
    int MaxHitPoints { get; }
}

public interface IGUIPlayersOperations : IGUIPlayerInterface
{
    event System.Action<IGUIPlayersOperations> OperationConditionChanged;
    bool CanUpgradePlayer(PlayerNumber number);
    bool CanHealPlayer(PlayerNumber number);
    bool CanChangePlayerClass(PlayerNumber number);

    void UpgradePlayer(PlayerNumber number);
    void HealPlayer(PlayerNumber number);
    void ChangePlayerClass(PlayerNumber number, MiniPlayerType type);
    
    /// <summary>
    /// PlayerData is a struct, so the caller gets a copy that later player changes do not update.
    /// </summary>
    PlayerData GetPlayerData(PlayerNumber number);
}

public interface IGUIPlayerCurrency : IGUIPlayerInterface
{
    event System.Action<IGUIPlayerCurrency> OnCurrencyChanged;
    int CurrentMana { get; }
    int MaxMana { get; }
    int CurrentMoney { get; }
}
