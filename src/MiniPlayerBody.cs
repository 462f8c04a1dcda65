/*
 * Player health that reports every change of current or maximum hit points to GUI listeners
 * through OnHealthChanged. On death, a player that is still active asks the hangar among its
 * parents to deactivate it by player number; while deactivated, death is ignored.
 */
using UnityEngine;

public class MiniPlayerBody : BodyHealableComponent, IGUIPlayerInterface, IDeactivateable, IGUIPlayerHealth
{
    public bool IsDeactivated { get; set; }

    public event System.Action<IGUIPlayerHealth> OnHealthChanged;

    /// <summary>
    /// True at zero or below, so damage past zero still counts as destroyed.
    /// </summary>
    public bool IsDestroyed
    {
        get { return HitPoints <= 0; }
    }

    public override int HitPoints
    {
        get
        {
            return base.HitPoints;
        }
        set
        {
            base.HitPoints = value;

            // An event with no subscribers is null, so invoking it unchecked would throw.
            if (OnHealthChanged != null)
            {
                OnHealthChanged(this);
            }
        }
    }

    public override int MaxHitPoints
    {
        get
        {
            return base.MaxHitPoints;
        }
        protected set
        {
            base.MaxHitPoints = value;
            if (OnHealthChanged != null)
            {
                OnHealthChanged(this);
            }
        }
    }

    public override void OnDeath()
    {
        if (!IsDeactivated)
        {
            var hangar = GetComponentInParent<MiniPlayersHangar>();
            var playerBase = GetComponent<MiniPlayerBase>();
            hangar.DeactivatePlayer(playerBase.Number, null);
        }
    }
}
