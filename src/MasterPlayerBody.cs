/*
 * Adds a health-change event, raised from both hit point setters, to the healable body. On death
 * it hides every child sprite, tells the audio manager the master player is dead, stops the
 * background music and triggers the one-time game-over explosion.
 */
using System;
using UnityEngine;
using Assets.Scripts.GUI.GameGui;

public class MasterPlayerBody : BodyHealableComponent, IGUIPlayerInterface, IGUIPlayerHealth
{
    public event Action<IGUIPlayerHealth> OnHealthChanged;

    public override int HitPoints
    {
        get { return base.HitPoints; }
        set
        {
            base.HitPoints = value;
            // Raised after the base setter has stored the value, so listeners read the stored
            // result.
            if (OnHealthChanged != null) OnHealthChanged(this);
        }
    }

    public override int MaxHitPoints
    {
        get
        {
            return base.MaxHitPoints;
        }
        // The setter is protected, so only this class hierarchy can change the maximum, and each
        // change notifies the bars.
        protected set
        {
            base.MaxHitPoints = value;
            if (OnHealthChanged != null) OnHealthChanged(this);
        }
    }

    public override void OnDeath()
    {
        foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            spriteRenderer.enabled = false;
        }
        AudioManager.GetInstance().IsPlayerMasterAlive = false;
        AudioManager.GetInstance().TurnOffBgMusic();
        PartcileManager.GetInstance().GameOverExplosion();
    }
}
