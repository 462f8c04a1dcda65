/*
 * Moves a player's turret along its local y axis between the hangar radius, where it counts as
 * hidden, and the ship radius, where it counts as ready, through coroutines the caller must start.
 * Hiding deactivates every deactivateable component under the pivot before moving, while showing
 * reactivates them only after arrival. The callback receives false after a hide and true after a
 * show.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class MiniPlayerPivot : MonoBehaviour {

    private MiniPlayersHangar hangar;

    /// <summary>
    /// Transform of the MiniPlayerBase child; its local y is the distance from the pivot.
    /// </summary>
    private Transform turretTransform;

    private float Distance
    {
        get
        {
            return turretTransform.localPosition.y;
        }
        set
        {
            var localPosition = turretTransform.localPosition;
            turretTransform.localPosition = new Vector3(localPosition.x, value, localPosition.z);
        }
    }


    /// <summary>
    /// hangar is assigned only in Hide or Show, so IsHidden and IsReady need one of them to have
    /// run first.
    /// </summary>
    public bool IsHidden
    {
        get
        {
            return turretTransform.localPosition.y <= hangar.HangarRadius;
        }
    }

    public bool IsReady
    {
        get
        {
            return turretTransform.localPosition.y >= hangar.ShipRadius;
        }
    }


    public void Awake()
    {
        turretTransform = GetComponentInChildren<MiniPlayerBase>().transform;
    }

    public IEnumerator Hide(float hideDuration, Action<bool> callback = null)
    {
        DeactivatePlayer(true);

        if (hangar == null)
        {
            hangar = GetComponentInParent<MiniPlayersHangar>();
        }

        // A turret not yet at ship radius returns without moving or calling back, but its
        // components stay deactivated.
        if (!IsReady)
            yield break;

        if (hideDuration > 0f)
        {
            // e.g. distance 5, hangar radius 2 and duration 0.5 s give 6 units per second.
            var distancePerSecond = (Distance - hangar.HangarRadius) / hideDuration;
            var startTime = Time.time;

            // Frame steps rarely land exactly on the target, so the final position is snapped
            // below.
            while (startTime + hideDuration > Time.time)
            {
                Distance -= distancePerSecond * Time.deltaTime;
                yield return null;
            }
        }

        // Set strictly below the hangar radius so IsHidden, which uses <=, holds whatever error
        // the frame steps left.
        Distance = hangar.HangarRadius - 0.1f;

        if (callback != null)
        {
            callback(false);
        }
    }

    public IEnumerator Show(float showDuration, Action<bool> callback = null)
    {
        if (hangar == null)
        {
            hangar = GetComponentInParent<MiniPlayersHangar>();
        }

        if (!IsHidden)
            yield break;

        if (showDuration > 0f)
        {
            var distancePerSecond = (hangar.ShipRadius - Distance) / showDuration;
            var startTime = Time.time;

            while (startTime + showDuration > Time.time)
            {
                Distance += distancePerSecond * Time.deltaTime;
                yield return null;
            }
        }

        // Set just above the ship radius so IsReady, which uses >=, holds whatever error the frame
        // steps left.
        Distance = hangar.ShipRadius + 0.001f;

        DeactivatePlayer(false);

        if (callback != null)
        {
            callback(true);
        }
    }


    public void DeactivatePlayer(bool deactivate)
    {
        Debug.Log("Deactivate");

        // Searches this object and its children, so the turret's components are reached, unlike
        // DeactivateAllComponents, which sees only one object.
        var deactivateableComponents = GetComponentsInChildren(typeof(IDeactivateable)).Cast<IDeactivateable>();

        foreach (var component in deactivateableComponents)
        {
            component.IsDeactivated = deactivate;
        }
    }
}
