/*
 * Creates the mini player slots and moves mini players in and out of play using animated pivots.
 * Initialize spawns one pivot per slot, spaced evenly around the hangar and hidden straight away.
 * ActivatePlayer and DeactivatePlayer run the pivot's Show or Hide coroutine and store the
 * reported visibility in IsInGame. PerformOperationOnPlayer hides a player, runs a given
 * coroutine, then shows whichever player occupies that slot afterwards.
 */
using System;
using Assets.Scripts.GUI.GameGui;
using UnityEngine;
using System.Collections;

public class MiniPlayersHangar : MonoBehaviour {
    [SerializeField]
    private MiniPlayerPivot StartingPlayerPrefab;
    public float MoveDuration;
    public float ShipRadius;
    public float HangarRadius;

    private MiniPlayersManager manager;

    /// <summary>
    /// Caches the manager used by the other methods, so it must run first; MiniPlayersManager calls
    /// it from its own Awake.
    /// </summary>
    public MiniPlayerBase[] Initialize(int playerCount)
    {
        manager = GetComponent<MiniPlayersManager>();
        // Integer degrees: 4 players give steps of 90. A playerCount of 0 throws
        // DivideByZeroException.
        var step = 360 / playerCount;
        var minis = new MiniPlayerBase[playerCount];
        for (var i = 0; i < playerCount; i++)
        {
            var pivot = Instantiate(StartingPlayerPrefab);
            pivot.transform.parent = transform;
            pivot.transform.localPosition = StartingPlayerPrefab.transform.localPosition;
            pivot.transform.localScale = StartingPlayerPrefab.transform.localScale;
            pivot.transform.Rotate(Vector3.forward, step * i);

            var playerStats = pivot.GetComponentInChildren<MiniPlayerBase>();
            // The slot index i is cast directly to PlayerNumber.
            playerStats.Number = (PlayerNumber)i;
            playerStats.IsInGame = false;
            minis[i] = playerStats;

            // Every new slot starts hidden and out of the game.
            StartCoroutine(pivot.Hide(0, null));
        }
        return minis;
    }

    public void ActivatePlayer(PlayerNumber playerNumber, Action callback = null)
    {
        var player = manager.GetPlayer(playerNumber);
        // An already active player is ignored. IsInGame changes only when the Show callback
        // reports its result.
        if(player.IsInGame)
        {
            return;
        }
        StartCoroutine(player.PlayerPivot.Show(MoveDuration, (visible) =>
        {
            player.IsInGame = visible;
            if(callback != null)
            {
                callback();
            }
        }));
    }

    public void DeactivatePlayer(PlayerNumber playerNumber, Action callback = null)
    {
        var player = manager.GetPlayer(playerNumber);
        StartCoroutine(player.PlayerPivot.Hide(MoveDuration, (visible) =>
        {
            player.IsInGame = visible;
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// Always returns true; the work finishes later inside the coroutine.
    /// </summary>
    public bool PerformOperationOnPlayer(PlayerNumber playerNumber, IEnumerator operation, Action<MiniPlayerBase> callback = null)
    {
        StartCoroutine(PerformOperationCoroutine(playerNumber, operation, callback));
        return true;
    }

    private IEnumerator PerformOperationCoroutine(PlayerNumber playerNumber, IEnumerator operation, Action<MiniPlayerBase> callback)
    {
        var player = manager.GetPlayer(playerNumber);
        // Yielding on each nested coroutine keeps the steps in order: hide, operation, show.
        yield return StartCoroutine(player.PlayerPivot.Hide(MoveDuration, null));
        yield return StartCoroutine(operation);
        // Looked up again because the operation may have replaced the player in the manager's
        // array, which upgrades and class changes do.
        player = manager.GetPlayer(playerNumber);
        yield return StartCoroutine(player.PlayerPivot.Show(MoveDuration, null));
        if (callback != null)
        {
            callback(player);
        }
    }
}
