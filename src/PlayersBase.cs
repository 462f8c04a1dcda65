/*
 * Shared player vocabulary used across the components: class, lifecycle state and seat number
 * enums, a struct the GUI reads player values from, and the per-player component that caches
 * references to its sibling parts and the pivot above it.
 */
using System;
using UnityEngine;

public enum MiniPlayerType
{
    HeavyDps,
    FastDps,
    Healer,
    Tank
}

public enum PlayerState
{
    Regular,
    NotInGame,
    Upgrading,
    Repairing,
    ChangingType,
    Destroyed
}

/// <summary>
/// Zero-based; InputComponent adds one when building axis names, so Player1 reads the P1 axes.
/// </summary>
public enum PlayerNumber
{
    Player1,
    Player2,
    Player3,
    Player4
}

/// <summary>
/// Value snapshot returned by IGUIPlayersOperations.GetPlayerData.
/// </summary>
public struct PlayerData
{
    public int Health;
    public int MaxHealth;
    public int UpgradeCost;
    public PlayerState State;
    public MiniPlayerType Type;
}

public class MiniPlayerBase : MonoBehaviour
{
    public PlayerNumber Number;

    public MiniPlayerType Type;

    public bool IsInGame;

    public int UpgradeCost;

    public int UpgradeTime;

    public MiniPlayerPivot NextLevel;

    public int Level { get; set; }

    public PlayerState State { get; set; }

    public MiniPlayerBody PlayerBody { get; private set; }

    public MiniPlayerAttack PlayerAttack { get; private set; }

    public MiniPlayerMove PlayerMove { get; private set; }

    public MiniPlayerPivot PlayerPivot { get; private set; }


    public void Awake()
    {
        PlayerBody = GetComponent<MiniPlayerBody>();
        PlayerAttack = GetComponent<MiniPlayerAttack>();
        PlayerMove = GetComponent<MiniPlayerMove>();
        // Searched upward because the pivot is the turret's parent; MiniPlayerPivot finds this
        // component downward in its own Awake.
        PlayerPivot = GetComponentInParent<MiniPlayerPivot>();
    }
}
