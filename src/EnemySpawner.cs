/*
 * Produces enemies at its position at randomized intervals once SetDifficultyLevel has been
 * called, picking from the enemy list for the set level. The interval moves toward
 * DamagedSpawningSpeedMultiplier as the spawner loses hit points.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    [SerializeField] List<EnemyTypes> EnemiesOnLevel;
    [SerializeField] float SpawningDelay;
    [SerializeField] float DamagedSpawningSpeedMultiplier = 1f;

    private int currentLevel;
    private float lastCreatedTime;
    private BodyComponent body;

    private System.Random random;
    private float nextSpawnDelay;
    private float spawnDelayMultiplier = 1f;

    bool initialized = false;

    public void SetDifficultyLevel(int level, float spawnMultiplier) {
        spawnDelayMultiplier = spawnMultiplier;
        // Levels past the list are clamped to the last entry.
        currentLevel = System.Math.Min(level, EnemiesOnLevel.Count - 1);
        initialized = true;
    }

    void Start() {
        body = GetComponent<BodyComponent>();
        // Every spawner starts at the vertex point, so each takes its own seed to get its own sequence.
        random = new System.Random();
        CalculateNextSpawnDelay();
    }

    void Update() {
        // Before initialization the timer check still runs, but nothing is spawned.
        if (lastCreatedTime + nextSpawnDelay < Time.time && initialized) {
            lastCreatedTime = Time.time;
            CalculateNextSpawnDelay();
            CreateEnemy();
        }
    }

    void CalculateNextSpawnDelay() {
        // Fraction of health lost: 25 of 100 remaining gives 0.75.
        var hitpointsPercent = 1 - body.HitPoints * 1f / body.MaxHitPoints;
        // With multiplier 0.5 and 0.75 lost, the factor is 1 + (0.5 - 1) * 0.75 = 0.625.
        var spawningMultiplier = Mathf.Lerp(1f, this.DamagedSpawningSpeedMultiplier, hitpointsPercent);
        var totalMultiplier = SpawningDelay * spawnDelayMultiplier * spawningMultiplier;
        // Random jitter from 0.8 to 1.2.
        var randomOffset = (float)random.NextDouble() * 0.4f + 0.8f;
        nextSpawnDelay = totalMultiplier * randomOffset;
    }

    void CreateEnemy() {
        var enemyType = EnemiesOnLevel[currentLevel];
        var enemy = enemyType.Enemies[random.Next(0, enemyType.Enemies.Count)];
        var instantiatedEnemy = Instantiate(enemy, transform.position, transform.rotation);
        // Enemies go under the spawner's own parent, so they share its container.
        instantiatedEnemy.transform.parent = transform.parent;
    }
}
