/*
 * Power-up that heals the player by a share of maximum hit points, scaled by the pickup's quality.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps {
    public class HealingPowerUp : PowerUpBase {

        [Range(0, 1f)] public float HealingPercent;
        private float percentOfMaxEffectivness;

        public override void Effect(MasterPlayerBase playerBase) {
            // With 200 max hit points, HealingPercent 0.25 and quality 1.2, this heals 60. The
            // cast drops any fraction.
            playerBase.Body.Heal((int)(playerBase.Body.MaxHitPoints * this.HealingPercent * this.powerUpQuality));
        }
    }
}
