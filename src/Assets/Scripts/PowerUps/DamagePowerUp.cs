/*
 * Power-up that, on pickup, gives every MiniPlayerAttack under the player a timed damage buff
 * scaled by the pickup's quality.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps {
    public class DamagePowerUp : PowerUpBase {

        [Range(0f, 1f)] public float DamageBuff;
        public int TimeInSeconds;

        public override void Effect(MasterPlayerBase playerBase) {
            var miniPlayers = playerBase.GetComponentsInChildren<MiniPlayerAttack>();
            foreach (var miniPlayer in miniPlayers) {
                // With DamageBuff 0.4 and quality 1.25, the buff passed on is 0.5.
                miniPlayer.AddDamageBuff(TimeInSeconds, DamageBuff * this.powerUpQuality);
            }
        }
    }
}
