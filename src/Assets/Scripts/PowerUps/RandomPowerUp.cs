/*
 * Serializable pair of a power-up prefab and its integer weight, used for weighted drop selection.
 */
using UnityEngine;

namespace Assets.Scripts.PowerUps {

    [System.Serializable]
    public class RandomPowerUp {
        [Range(0, 100)] public int DropChance;
        public PowerUpBase PowerUp;
    }
}
