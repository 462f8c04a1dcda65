using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the game as the start does: its commands, its scenes and the stand-in's frames.
/// </summary>
static class Play
{
    // The start, then Play: after this frame MainScene is loaded and awake, not yet started.
    public static void MainScene()
    {
        Console.SetError(TextWriter.Null);
        foreach (var axis in new[] { "Horizontal", "Vertical" }.Concat(Enumerable.Range(1, 4).SelectMany(n => new[] { "P" + n + "Move", "P" + n + "Shot", "P" + n + "Special" })))
            Host.SetAxis(axis, 0f);
        Program.Start();
        Program.Run("click Play");
        Host.Frame();
    }

    public static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Run));
    }

    public static T Find<T>(string name = null) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => name == null || c.name == name);
    }

    public static T[] All<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    // Runs frames until the condition holds; false if it never did within the time.
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Frame();
        return condition();
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Scenes.Field(target, field).GetValue(target);
    }

    // Spawners that have flown in and been given their level.
    public static int ArrivedSpawners()
    {
        return All<EnemySpawner>().Count(s => Get<bool>(s, "initialized"));
    }

    public static MiniPlayerBase Escort(int n)
    {
        return Find<MiniPlayersManager>().GetPlayer((PlayerNumber)(n - 1));
    }

    public static string Axis(string name, float value)
    {
        return Program.Run("axis " + name + " " + value.ToString(CultureInfo.InvariantCulture));
    }

    public static float Facing(Vector3 direction, Vector3 toward)
    {
        var a = direction.normalized;
        var b = toward.normalized;
        return a.x * b.x + a.y * b.y;
    }

    // Turns escort n clockwise until it faces the target.
    public static void Aim(int n, Transform target)
    {
        var escort = Escort(n);
        Axis("P" + n + "Move", 1f);
        Until(() => Facing(escort.transform.up, target.position - escort.transform.position) > 0.995f, 3.1f);
        Axis("P" + n + "Move", 0f);
    }

    // The prefabs the scene gives EnemyManager and its spawners, changed as the inspector would.
    public static IEnumerable<EnemyBase> SpawnerPrefabs()
    {
        return Get<List<EnemyTypes>>(Find<EnemyManager>(), "EnemySpawnersOnLevel").SelectMany(t => t.Enemies);
    }

    public static IEnumerable<EnemyBase> EnemyPrefabs()
    {
        return SpawnerPrefabs().SelectMany(s => Get<List<EnemyTypes>>(s.GetComponent<EnemySpawner>(), "EnemiesOnLevel")).SelectMany(t => t.Enemies);
    }

    public static void SpawningDelay(float seconds)
    {
        foreach (var spawner in SpawnerPrefabs()) Scenes.Set(spawner.GetComponent<EnemySpawner>(), "SpawningDelay", seconds);
    }

    public static EnemyMovement NewEnemy(float seconds = 15f)
    {
        var known = All<EnemyMovement>();
        Until(() => All<EnemyMovement>().Except(known).Any(), seconds);
        Host.Frame();
        return All<EnemyMovement>().Except(known).First();
    }
}
