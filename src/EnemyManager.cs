/*
 * Runs the wave loop. A wave shows its number and plays the vertex effect while player movement is
 * frozen. It then releases spawners one by one, each flying from the vertex to a random point on a
 * circle. Each spawner's death is counted, and when the last one dies the next wave starts. Waves
 * beyond the configured list reuse the last entry with faster spawning and extra spawners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnemyManager : MonoBehaviour {

    [SerializeField] List<Wave> EnemyWaves;
    [SerializeField] List<EnemyTypes> EnemySpawnersOnLevel;
    [SerializeField] int StartingWave = 0;
    [SerializeField] float AboveMaxWaveSpeedMultiplier;
    [SerializeField] int WavesForSpawnerCountIncrease;
    [SerializeField] GameObject EnemyContainer;
    [SerializeField] MasterPlayerMovement PlayerMove;
    [SerializeField] float SpawnerSpawningRadius;
    [SerializeField] ParticleSystem vertexParticles;
    [SerializeField] float VartexShowTime = 2f;
    [SerializeField] Text WaveText;

    private System.Random random = new System.Random();

    int currentWave;
    /// <summary>
    /// Setting it raises WaveChanged with the new number.
    /// </summary>
    public int CurrentWave {
        get { return currentWave;}
        private set {
            currentWave = value;
            if (WaveChanged != null) {
                WaveChanged(value);
            }
        }
    }

    private int aliveSpawners = 0;

    public event Action<int> WaveChanged;

    void Start() {
        PlayerMove = FindObjectOfType<MasterPlayerMovement>();
        ChangeWave(StartingWave);
    }

    private void ChangeWave(int wave) {
        CurrentWave = wave;

        // With 5 configured waves, wave 8 uses entry 4, and waveDifference is 4. A multiplier of
        // 0.9 gives a delay factor of 0.9^4, about 0.656, and WavesForSpawnerCountIncrease 2 adds
        // 2 spawners.
        int maxWaveableIndex = Mathf.Min(wave, EnemyWaves.Count - 1);
        Wave waveData = EnemyWaves[maxWaveableIndex];
        int waveDifference = Mathf.Max(0, wave - maxWaveableIndex);
        float spawnDelayMultiplier = Mathf.Pow(AboveMaxWaveSpeedMultiplier, waveDifference);

        // Integer division: the extra count grows by one every WavesForSpawnerCountIncrease waves
        // past the list.
        int spawners = Math.Max(0, waveDifference / WavesForSpawnerCountIncrease);

        StartCoroutine(SpawnCoroutine(waveData.EnemySpawners + spawners, waveData, spawnDelayMultiplier));
    }

    private IEnumerator SpawnCoroutine(int spawners, Wave waveData, float spawnDelayMultiplier) {
        // Player movement stays frozen until every spawner of the wave has been released.
        PlayerMove.IsDeactivated = true;
        ShowWaveNumber(CurrentWave);
        // Waits the vertex effect's full show time before spawning.
        yield return StartCoroutine(CreateVertex());

        for(int i = 0; i < spawners; i++) {
            // The gap between spawners is random, from 0.5 to 1.5 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.value + 0.5f);
            // Not awaited, so each spawner's flight runs alongside the next releases.
            StartCoroutine(CreateSpawner(waveData.SpawnersLevel, waveData.EnemiesLevel, waveData.SpawnDelayMultiplier * spawnDelayMultiplier));
        }

        vertexParticles.Stop();
        PlayerMove.IsDeactivated = false;
    }

    private void ShowWaveNumber(int number) {
        // Shows waves counting from one: wave 0 shows "Wave 1".
        WaveText.text = "Wave " + (number + 1);
    }

    private IEnumerator CreateVertex() {
        vertexParticles.Play();
        yield return new WaitForSeconds(VartexShowTime);
    }

    private IEnumerator CreateSpawner(int enemySpawnerLevel, int enemiesLevel, float delayMultiplier) {
        // Spawner levels past the list are clamped to the last entry.
        var availableSpawners = EnemySpawnersOnLevel[Math.Min(EnemySpawnersOnLevel.Count - 1, enemySpawnerLevel)];
        var spawnerPrefab = availableSpawners.Enemies[random.Next(0, availableSpawners.Enemies.Count)];
        var spawner = Instantiate(spawnerPrefab).GetComponent<EnemySpawner>();
        var spawnerDestination = RandomCircle(SpawnerSpawningRadius);
        spawner.transform.parent = EnemyContainer.transform;

        var body = spawner.GetComponent<BodyComponent>();
        body.Death += OnSpawnerDeath;
        // Counted before the flight, so a spawner killed early still lowers the count correctly.
        aliveSpawners++;

        var startTime = Time.time;
        var endTime = Time.time + UnityEngine.Random.value * 0.5f + 2f;
        var diffTime = endTime - startTime;

        while (Time.time < endTime) {
            // Fraction of the flight elapsed, from 0 to 1: halfway through a 2-second flight it is
            // 0.5.
            var timePart = (1 - (endTime - Time.time) / diffTime);
            spawner.transform.position = Vector3.Lerp(vertexParticles.transform.position, spawnerDestination, timePart);
            yield return null;
        }

        // Snaps to the exact destination, since the loop exits before the fraction reaches 1.
        spawner.transform.position = spawnerDestination;
        // Spawners produce nothing until this call, so enemies appear only after arrival.
        spawner.SetDifficultyLevel(enemiesLevel, delayMultiplier);
    }

    void OnSpawnerDeath(BodyComponent sender) {
        aliveSpawners--;
        // The next wave starts only when every counted spawner has died.
        if (aliveSpawners == 0) {
            ChangeWave(currentWave + 1);
        }
    }

    private Vector3 RandomCircle(float radius) {
        // Random angle
        float angle = (float)(random.NextDouble()) * 360;

        // Placing circle
        float x = (radius * Mathf.Sin(Mathf.Deg2Rad * angle));
        // Sine for x and cosine for y put angle 0 at the top of the circle. The point lies on the
        // circle at full radius, not inside it.
        float y = (radius * Mathf.Cos(Mathf.Deg2Rad * angle));

        // The Vector2 converts to a Vector3 with z 0.
        return new Vector2(x, y);
    }
}
