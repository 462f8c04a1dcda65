/*
 * When the owner's body dies, rolls against DropChance and on success spawns one power-up, chosen
 * by weight from PowerUps, under the enemies container. Start sums the weights once and subscribes
 * to the body's Death event. GetRandom walks the list until the running sum passes a random draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.PowerUps {
    public class DropperComponent : MonoBehaviour {
        [SerializeField, Range(0f, 1f)] float DropChance = 0.3f;
        public List<RandomPowerUp> PowerUps;

        private readonly System.Random random = new System.Random();

        private int maxDropChance;

        // Use this for initialization
        void Start() {
            // The total is cached here, so weights changed after Start are not counted in the draw
            // range.
            maxDropChance = this.PowerUps.Sum(x => x.DropChance);

            var body = GetComponent<BodyComponent>();
            if (body != null) {
                body.Death += OnDeath;
            }
        }

        void OnDeath(BodyComponent sender) {
            var chance = random.NextDouble();

            if (chance <= DropChance) {
                var drop = Instantiate(GetRandom(), transform.position, transform.rotation);
                drop.transform.parent = EnemiesContainer.Instance.transform;
            }
        }

        PowerUpBase GetRandom() {
            // Next's upper bound is exclusive, so the draw falls in 0 to total minus 1.
            var totalChance = random.Next(0, maxDropChance);
            var choosen = 0;
            var chance = PowerUps[choosen].DropChance;

            // Weights 50, 30, 20 with draw 65: 65 >= 50 adds 30 to give 80 at index 1, and 65 < 80
            // stops there. The index guard keeps the last entry once the end is reached.
            while (totalChance >= chance && choosen < this.PowerUps.Count - 1) {
                chance += PowerUps[++choosen].DropChance;
            }

            return PowerUps[choosen].PowerUp;
        }
    }
}
