/*
 * Checks the damage and healing rules of BodyComponent and BodyHealableComponent. MakeBody builds
 * each body with maxHitPoints set, and the tests then read HitPoints and the DamageReceived, Death
 * and HealingReceived events. The first test also checks when a dead body compares equal to null.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BodyTests
{
    // As a scene makes a body: inactive object, inspector value set, then activated and started.
    static T MakeBody<T>(int maxHitPoints) where T : BodyComponent
    {
        var go = new GameObject("Body");
        go.SetActive(false);
        var body = go.AddComponent<T>();
        Scenes.Set(body, "maxHitPoints", maxHitPoints);
        go.SetActive(true);
        // The body is returned only after one frame, so its start-up code has already run when a
        // test first calls DealDamage.
        Host.Frame();
        return body;
    }

    [Fact]
    public void DealDamageFloorsAtZeroRaisesEventsAndDiesAtZero()
    {
        var body = MakeBody<BodyComponent>(50);
        var received = new List<(int, int)>();
        var deaths = 0;
        body.DamageReceived += (hitPoints, damage) => received.Add((hitPoints, damage));
        body.Death += sender => deaths++;

        body.DealDamage(20);
        Assert.Equal(0, deaths);
        body.DealDamage(100);

        Assert.Equal(0, body.HitPoints);
        // 50 - 20 = 30 gives (30, 20); 30 - 100 floors at 0, but the event still reports the full
        // 100 asked for, not the 30 actually lost.
        Assert.Equal(new[] { (30, 20), (0, 100) }, received);
        Assert.Equal(1, deaths);
        Assert.True(body != null);
        Host.Frame();
        // Death has already fired, yet the body only compares equal to null after the next frame,
        // so the removal is not immediate.
        Assert.True(body == null);
    }

    [Fact]
    public void HealClampsAtMaximumAndRaisesHealingReceived()
    {
        var body = MakeBody<BodyHealableComponent>(100);
        var healed = new List<(int, int)>();
        body.HealingReceived += (hitPoints, amount) => healed.Add((hitPoints, amount));

        body.DealDamage(30);
        body.Heal(10);
        body.Heal(100);

        Assert.Equal(100, body.HitPoints);
        // 100 - 30 = 70 and + 10 = 80; then 80 + 100 clamps to 100, while the event still carries
        // the requested 100.
        Assert.Equal(new[] { (80, 10), (100, 100) }, healed);
    }
}
