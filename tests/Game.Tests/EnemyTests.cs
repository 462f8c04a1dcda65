/*
 * Plays the main scene through Play to check waves of enemy spawners and the enemies they make. It
 * covers WaveText, how many spawners arrive per wave, faster spawning in later waves and for
 * damaged spawners, enemies closing in and firing, and power-up drops. The drop tests rely on the
 * helpers: Weigh edits the dropper prefabs, Drop kills a fresh enemy to leave a chosen power-up,
 * FlyInto steers the ship onto it, and Shot returns the newest player bullet.
 */
using System.Globalization;
using System.Linq;
using Assets.Scripts.PowerUps;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void AWaveShowsItsNumberFliesSpawnersInAndTheNextStartsWhenTheyDie()
    {
        Play.MainScene();
        var screen = Play.Run("wait 0.1");
        Assert.Contains("text WaveText: Wave 1\n", screen);
        Assert.True(Play.Get<ParticleSystem>(Play.Find<EnemyManager>(), "vertexParticles").isPlaying);

        Assert.True(Play.Until(() => Play.ArrivedSpawners() > 0, 7f));
        var spawner = Assert.Single(Play.All<EnemySpawner>());
        // The spawner stops 8 units from its parent; ArrivedSpawners counts it only once it has
        // its level.
        Assert.Equal(8f, spawner.transform.localPosition.magnitude, 3);
        Assert.StartsWith("Enemy1", Play.NewEnemy(8f).name);

        spawner.GetComponent<EnemyBody>().DealDamage(1000);
        Assert.Contains("text WaveText: Wave 2\n", Play.Run("wait 0.1"));
        Assert.True(Play.Until(() => Play.ArrivedSpawners() == 2, 9f));

        var spawners = Play.All<EnemySpawner>();
        spawners[0].GetComponent<EnemyBody>().DealDamage(1000);
        // Killing one of the two spawners keeps the wave at 2; only the last one's death moves
        // WaveText on to 3.
        Assert.Contains("text WaveText: Wave 2\n", Play.Run("wait 0.1"));
        spawners[1].GetComponent<EnemyBody>().DealDamage(1000);
        Assert.Contains("text WaveText: Wave 3\n", Play.Run("wait 0.1"));
        Assert.StartsWith("Enemy2", Play.NewEnemy(10f).name);
    }

    /// <summary>
    /// Starting at wave 5 should give 3 spawners, each with a delay multiplier of 0.8 × 0.9 × 0.9 ×
    /// 0.9 = 0.5832.
    /// </summary>
    [Theory]
    [InlineData(5, 3, 0.8f * 0.9f * 0.9f * 0.9f)]
    public void WavesPastTheListGetFasterAndAddASpawnerEveryTwoWaves(int wave, int spawners, float delayMultiplier)
    {
        Play.MainScene();
        Scenes.Set(Play.Find<EnemyManager>(), "StartingWave", wave);
        Assert.True(Play.Until(() => Play.ArrivedSpawners() == spawners, 10f));
        // The two extra seconds show that no further spawner arrives after the expected count is
        // reached.
        Play.Run("wait 2");
        Assert.Equal(spawners, Play.All<EnemySpawner>().Length);
        Assert.All(Play.All<EnemySpawner>(), s => Assert.Equal(delayMultiplier, Play.Get<float>(s, "spawnDelayMultiplier"), 4));
        // With spawners still alive, WaveText already shows wave + 1, here "Wave 6".
        Assert.Contains("text WaveText: Wave " + (wave + 1) + "\n", Play.Run("wait 0.1"));
    }

    [Fact]
    public void ADamagedSpawnerMakesEnemiesSooner()
    {
        Play.MainScene();
        Assert.True(Play.Until(() => Play.All<EnemySpawner>().Any(), 5f));
        Play.Run("wait 0.1");
        Play.Find<EnemySpawner>().GetComponent<EnemyBody>().DealDamage(99);
        Play.NewEnemy();
        var first = Time.time;
        Play.NewEnemy();
        // Two enemies in a row from a spawner that took 99 damage must be 6 × 0.505 = 3.03 s
        // apart, allowing 2.424 to 3.636 s plus 0.02 s for one frame.
        Assert.InRange(Time.time - first, 6f * 0.505f * 0.8f, 6f * 0.505f * 1.2f + 0.02f);
    }

    [Fact]
    public void EnemiesCloseInFaceTheShipAndTheirBulletsHurtShipAndEscorts()
    {
        Play.MainScene();
        Play.SpawningDelay(1f);
        // All four escorts come out, the 1.1 s wait covers their entry, then P1 and P2 turn one
        // way and P3 and P4 the other.
        Play.Run("key 1", "key 2", "key 3", "key 4", "wait 1.1", "axis P1Move 1", "axis P2Move 1", "axis P3Move -1", "axis P4Move -1");
        var enemy = Play.NewEnemy();
        Assert.True(Play.Until(() => enemy.transform.position.magnitude < 7.2f, 1f));
        // No enemy bullet exists yet while the enemy is still 7.2 or more from the origin.
        Assert.DoesNotContain(Play.All<BulletBase>(), b => b.gameObject.layer == LayerMask.NameToLayer("EnemyBullet"));
        Assert.True(Play.Until(() => enemy.transform.position.magnitude < 6.01f, 5f));
        Play.Run("wait 3");
        var distance = enemy.transform.position.magnitude;
        var position = enemy.transform.position;
        Assert.InRange(distance, 3.99f, 6.01f);
        Play.Run("wait 0.5");
        // After settling 4 to 6 units out, the enemy keeps its distance to two places while its
        // position changes, so it circles the ship.
        Assert.Equal(distance, enemy.transform.position.magnitude, 2);
        Assert.NotEqual(position, enemy.transform.position);
        var gun = enemy.GetComponentInChildren<BulletSpawner>().transform;
        // Facing compares only x and y; -gun.position points from the gun back to the origin where
        // the ship sits.
        Assert.True(Play.Facing(gun.up, -gun.position) > 0.99f);

        var ship = Play.Find<MasterPlayerBody>();
        // Within 30 s, the ship must drop below 300 hit points and at least one escort below 50.
        Assert.True(Play.Until(() => ship.HitPoints < 300 && Enumerable.Range(1, 4).Any(n => Play.Escort(n).PlayerBody.HitPoints < 50), 30f));
    }

    [Theory]
    [InlineData(0, "ManaPowerUp")]
    [InlineData(1, "MoneyPowerUp")]
    [InlineData(3, "DamagePowerUp")]
    public void ADeadEnemyDropsThePowerUpPickedByWeight(int weighted, string expected)
    {
        Play.MainScene();
        Weigh(weighted);
        var enemy = Play.NewEnemy();
        var position = enemy.transform.position;
        enemy.GetComponent<EnemyBody>().DealDamage(1000);
        var drop = Assert.Single(Play.All<PowerUpBase>());
        Assert.Equal(expected + "(Clone)", drop.name);
        // The power-up appears within 0.1 of where the enemy died.
        Assert.True(Vector3.Distance(position, drop.transform.position) < 0.1f);
    }

    [Fact]
    public void PowerUpsTakeEffectWhenTheShipFliesIntoThem()
    {
        Play.MainScene();
        Play.SpawningDelay(1f);
        var ship = Play.Find<MasterPlayerBase>();
        Play.Run("wait 3");

        // AddMana clamps at zero, so the mana read after the pickup is only what the power-up
        // gave, 15 to 45.
        ship.AddMana(-100);
        FlyInto(Drop(0));
        Assert.InRange(ship.CurrentMana, 15, 45);

        FlyInto(Drop(1));
        Assert.InRange(ship.CurrentMoney, 130, 190);

        // 200 damage leaves room below the maximum, so the heal amount recorded in the handler is
        // not cut down by the clamp.
        ship.Body.DealDamage(200);
        var healed = 0;
        ship.Body.HealingReceived += (hitPoints, amount) => healed = amount;
        FlyInto(Drop(2));
        Assert.InRange(healed, 37, 112);

        // The damage power-up's DamageBuff is set to 0.5 on the prefab, so the escort's multiplier
        // should be near 1.5, checked as 1.25 to 1.75.
        Scenes.Set(Play.EnemyPrefabs().First().GetComponent<DropperComponent>().PowerUps[3].PowerUp, "DamageBuff", 0.5f);
        FlyInto(Drop(3));
        var attack = Play.Escort(1).GetComponent<MiniPlayerAttack>();
        Assert.InRange(attack.DamageMultiplier, 1.25f, 1.75f);
        // Key 1 brings escort 1 out, so Shot can read the multiplier carried by a bullet it fires.
        Play.Run("key 1", "wait 1.1");
        Assert.InRange(Shot().BulletDamageMultiplier, 1.25f, 1.75f);
        // The escort goes back, waits 8 s for the buff to end, then comes out again; both
        // multipliers are back to 1.
        Play.Run("key 1", "wait 8", "key 1", "wait 1.1");
        Assert.Equal(1f, attack.DamageMultiplier, 4);
        Assert.Equal(1f, Shot().BulletDamageMultiplier, 4);
    }

    // Every drop is certain and goes to one power-up, set on the prefabs as the inspector would;
    // a total weight of 1 makes every roll 0, the edge of the pick.
    static void Weigh(int weighted)
    {
        foreach (var dropper in Play.EnemyPrefabs().Select(e => e.GetComponent<DropperComponent>()))
        {
            Scenes.Set(dropper, "DropChance", 1f);
            // Only the chosen index gets weight 1 and all the others 0, so a total weight of 1
            // leaves that one power-up as the only pick.
            for (int i = 0; i < dropper.PowerUps.Count; i++) dropper.PowerUps[i].DropChance = i == weighted ? 1 : 0;
        }
    }

    static PowerUpBase Drop(int kind)
    {
        // Each call re-weighs every prefab, so one scene can produce drops of several kinds one
        // after another.
        Weigh(kind);
        Play.NewEnemy().GetComponent<EnemyBody>().DealDamage(1000);
        return Play.All<PowerUpBase>().Last();
    }

    static void FlyInto(PowerUpBase powerUp)
    {
        // The loop stops as soon as the power-up compares equal to null, or after 600 frames (10 s
        // at 60 frames a second).
        for (int i = 0; i < 600 && powerUp != null; i++)
        {
            // The axes are the power-up's x and y clamped to [-1, 1], so the ship steers toward it
            // and eases off as it nears the origin.
            Play.Axis("Horizontal", Mathf.Clamp(powerUp.transform.position.x, -1f, 1f));
            Play.Axis("Vertical", Mathf.Clamp(powerUp.transform.position.y, -1f, 1f));
            Host.Frame();
        }
        Assert.True(powerUp == null);
    }

    static BulletAttack Shot()
    {
        var known = Play.All<BulletAttack>();
        Play.Run("axis P1Shot 1", "wait 0.3", "axis P1Shot 0");
        // Bullets that existed before firing are excluded, so only a new PlayerBullet-layer bullet
        // is returned.
        return Play.All<BulletAttack>().Except(known).First(b => b.gameObject.layer == LayerMask.NameToLayer("PlayerBullet"));
    }
}
