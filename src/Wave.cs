using System;
using UnityEngine;

[System.Serializable]
public struct Wave
{
    public int EnemiesLevel;

    public int SpawnersLevel;

    /// <summary>
    /// decrease in spawn delay for the spawner that's why it should be less then 1f
    /// </summary>
    [Range(0f, 1f)]
    public float SpawnDelayMultiplier;

    public int EnemySpawners;
}
