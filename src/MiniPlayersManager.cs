/*
 * Owns the array of mini players, one per slot, and runs the operations the GUI requests on them.
 * Awake creates the slots through the hangar. A number key toggles its slot in or out of play, and
 * the GUI gets PlayerData snapshots and Can checks. Upgrade, heal and class change each set
 * IsOperationOngoing, mark the player's state and hand a coroutine to the hangar, which hides the
 * player, runs the coroutine and shows the result. The completion callback clears the flag. Any
 * change to the flag or to the master player's currency raises OperationConditionChanged so the
 * GUI can refresh.
 */
using System;
using Assets.Scripts.GUI.GameGui;
using UnityEngine;
using System.Collections;

public class MiniPlayersManager : MonoBehaviour, IGUIPlayerInterface, IGUIPlayersOperations
{
    /// <summary>
    /// Sizes the slots in Awake and also bounds the key loop in Update, so both uses rely on the
    /// same value.
    /// </summary>
    public int PlayerCount = 4;
    [SerializeField]
    private MiniPlayerPivot[] PlayerTypes;
    private MiniPlayerBase[] players;
    private MiniPlayersHangar hangar;

    private MasterPlayerBase playerBase;

    public event Action<IGUIPlayersOperations> OperationConditionChanged;

    private bool isOperationOngoing;
    /// <summary>
    /// One flag for the whole manager, so only one operation runs at a time across all slots. The
    /// setter notifies listeners on every assignment.
    /// </summary>
    public bool IsOperationOngoing
    {
        get { return isOperationOngoing; }
        private set
        {
            isOperationOngoing = value;

            if (OperationConditionChanged != null)
            {
                OperationConditionChanged(this);
            }
        }
    }

    void Awake()
    {
        playerBase = GetComponent<MasterPlayerBase>();
        // A currency change can make an upgrade affordable, so it is passed on as an
        // operation-condition change.
        playerBase.OnCurrencyChanged += RaiseUpdateEvent;

        hangar = GetComponent<MiniPlayersHangar>();
        // Relies on the hangar being on the same object, because Initialize looks this manager up
        // with GetComponent.
        players = hangar.Initialize(PlayerCount);
    }

    private void RaiseUpdateEvent(IGUIPlayerCurrency guiPlayerCurrency)
    {
        if (OperationConditionChanged != null)
        {
            OperationConditionChanged(this);
        }
    }

    public MiniPlayerBase GetPlayer(PlayerNumber number)
    {
        // No range check: a number at or beyond the array length throws IndexOutOfRangeException.
        return players[(int)number];
    }

    void Update()
    {
        // Key toggles are ignored while any operation runs.
        if (IsOperationOngoing)
            return;
        for (int i = 0; i < PlayerCount; i++)
        {
            // Keys 1 to PlayerCount map to slots 0 to PlayerCount - 1. A destroyed player cannot
            // be toggled.
            if (Input.GetKeyDown((i + 1).ToString()) && !players[i].PlayerBody.IsDestroyed)
            {
                if (players[i] != null && players[i].IsInGame)
                {
                    hangar.DeactivatePlayer((PlayerNumber)i);
                }
                else
                {
                    hangar.ActivatePlayer((PlayerNumber)i);
                }
            }
        }
    }

    public PlayerData GetPlayerData(PlayerNumber number)
    {
        var player = GetPlayer(number);
        var state = player.State;
        // Later checks override earlier ones: Destroyed beats NotInGame, which beats the player's
        // own state. For example, a destroyed player that is out of the game reports Destroyed.
        if (!player.IsInGame)
        {
            state = PlayerState.NotInGame;
        }
        if (player.PlayerBody.IsDestroyed)
        {
            state = PlayerState.Destroyed;
        }
        return new PlayerData
        {
            Health = player.PlayerBody.HitPoints,
            MaxHealth = player.PlayerBody.MaxHitPoints,
            UpgradeCost = player.UpgradeCost,
            State = state,
            Type = player.Type
        };
    }

    public bool CanUpgradePlayer(PlayerNumber number)
    {
        var player = GetPlayer(number);
        var hasMoney = player.UpgradeCost <= playerBase.CurrentMoney;
        // A null NextLevel marks the last level, and all five conditions must hold.
        var hasUpgrade = player.NextLevel != null;
        var inGame = player.IsInGame;
        var notDestroyed = !player.PlayerBody.IsDestroyed;
        return hasMoney && inGame && notDestroyed && hasUpgrade && !IsOperationOngoing;
    }

    public bool CanHealPlayer(PlayerNumber number)
    {
        var player = GetPlayer(number);
        // Only checks that health is below maximum and that no operation runs, so this also allows
        // healing destroyed or out-of-game players.
        var isNotHealthy = player.PlayerBody.HitPoints < player.PlayerBody.MaxHitPoints;
        return isNotHealthy && !IsOperationOngoing;
    }

    public bool CanChangePlayerClass(PlayerNumber number)
    {
        return !IsOperationOngoing && GetPlayer(number).IsInGame;
    }

    public void UpgradePlayer(PlayerNumber number)
    {
        if (!CanUpgradePlayer(number))
        {
            return;
        }
        // The flag and state are set before the coroutine starts, so the GUI locks at once through
        // the raised event.
        IsOperationOngoing = true;
        GetPlayer(number).State = PlayerState.Upgrading;
        hangar.PerformOperationOnPlayer(number, UpdateCoroutine(number), (player) =>
        {
            // UpdateCoroutine already gives the new player Regular state, so only the flag is
            // cleared here.
            IsOperationOngoing = false;
        });
    }

    private IEnumerator UpdateCoroutine(PlayerNumber number)
    {
        var player = GetPlayer(number);
        // Waits the old player's UpgradeTime before building the next level.
        yield return new WaitForSeconds(player.UpgradeTime); // Timer
        var pivot = player.PlayerPivot.transform;
        // The new pivot takes the old pivot's world position and rotation, and the inner player
        // copies the old player's local offset and rotation.
        var newPlayer = Instantiate(player.NextLevel, pivot.position, pivot.rotation);
        newPlayer.transform.parent = transform;
        newPlayer.transform.localScale = pivot.localScale;

        var newPlayerBase = newPlayer.GetComponentInChildren<MiniPlayerBase>();
        newPlayerBase.transform.localPosition = player.transform.localPosition;
        newPlayerBase.transform.localRotation = player.transform.localRotation;
        newPlayerBase.IsInGame = true;
        newPlayerBase.Number = number;
        newPlayerBase.State = PlayerState.Regular;

        // Money is deducted when the upgrade completes, using the old player's UpgradeCost.
        playerBase.CurrentMoney -= player.UpgradeCost;

        // Destroying the old pivot and replacing the slot lets the hangar's second lookup find the
        // new player to show.
        Destroy(player.PlayerPivot.gameObject);
        players[(int)number] = newPlayerBase;
    }

    public void HealPlayer(PlayerNumber number)
    {
        if (!CanHealPlayer(number))
        {
            return;
        }
        IsOperationOngoing = true;
        GetPlayer(number).State = PlayerState.Repairing;
        hangar.PerformOperationOnPlayer(number, HealCoroutine(number), (MiniPlayerBase ignoredPlayer) =>
        {
            IsOperationOngoing = false;
            // State is restored here, after the show animation, because healing keeps the same
            // player object.
            GetPlayer(number).State = PlayerState.Regular;
        });
    }

    private IEnumerator HealCoroutine(PlayerNumber number)
    {
        var player = GetPlayer(number);
        // Heals in ticks of about 0.2 s by HealingPointsPerSecond times the measured elapsed time,
        // truncated. For example, 10 per second over 0.21 s gives (int)2.1 = 2 points.
        while (player.PlayerBody.HitPoints < player.PlayerBody.MaxHitPoints)
        {
            var startTime = Time.time;
            yield return new WaitForSeconds(0.2f); // Timer
            var timeDiff = Time.time - startTime;
            player.PlayerBody.Heal((int)(playerBase.HealingPointsPerSecond * timeDiff));
        }
        // Puts the player back in play even if it was out of the game before healing.
        player.IsInGame = true;
    }



    public void ChangePlayerClass(PlayerNumber number, MiniPlayerType type)
    {
        if (!CanChangePlayerClass(number))
        {
            return;
        }
        IsOperationOngoing = true;
        GetPlayer(number).State = PlayerState.ChangingType;
        hangar.PerformOperationOnPlayer(number, ChangeStateCoroutine(number, type), (player) =>
        {
            // Only the flag is cleared. ChangeStateCoroutine does not set the new player's State,
            // so it keeps whatever value the prefab holds.
            IsOperationOngoing = false;
        });
    }

    private IEnumerator ChangeStateCoroutine(PlayerNumber number, MiniPlayerType type)
    {
        var player = GetPlayer(number);
        // A fixed three-second wait, the same for every class.
        yield return new WaitForSeconds(3); // Timer
        var pivot = PlayerTypes[(int)type];
        var newPlayer = Instantiate(pivot, player.PlayerPivot.transform.position, player.PlayerPivot.transform.rotation);
        newPlayer.transform.parent = transform;
        // Scale comes from the prefab, not from the old pivot as it does in an upgrade.
        newPlayer.transform.localScale = pivot.transform.localScale;
        var newPlayerBase = newPlayer.GetComponentInChildren<MiniPlayerBase>();
        newPlayerBase.transform.localPosition = player.transform.localPosition;
        newPlayerBase.transform.localRotation = player.transform.localRotation;
        newPlayerBase.IsInGame = true;
        newPlayerBase.Number = number;
        Destroy(player.PlayerPivot.gameObject);
        players[(int)number] = newPlayerBase;
    }
}
