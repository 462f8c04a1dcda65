/*
 * Base for pickups. Each rolls a quality between 0.5 and 1.5 on Start and sizes itself by it. When
 * a collider carrying MasterPlayerBase enters its trigger, it applies the subclass Effect and
 * destroys itself.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps {
    public abstract class PowerUpBase : MonoBehaviour {

        protected float powerUpQuality;

        protected virtual void Start() {
            powerUpQuality = UnityEngine.Random.value + 0.5f;
            // The scale mirrors quality, so a stronger pickup looks bigger.
            this.transform.localScale = new Vector3(powerUpQuality, powerUpQuality, powerUpQuality);
        }

        public abstract void Effect(MasterPlayerBase playerBase);

        void OnTriggerEnter2D(Collider2D other) {
            var player = other.GetComponent<MasterPlayerBase>();
            if (player != null) {
                Effect(player);
                // The pickup is removed only after a player touches it, so other colliders leave
                // it in place.
                Destroy(gameObject);
            }
        }
    }
}
