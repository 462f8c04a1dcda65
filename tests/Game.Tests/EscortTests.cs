/*
 * Checks the escorts that the number keys bring out around the ship. It covers turning and firing
 * bullet formations, homing and explosive bullets, entering and leaving, and upgrade, heal and
 * class change through the HUD buttons. It also checks the CanUpgradePlayer, CanHealPlayer and
 * CanChangePlayerClass rules in MiniPlayersManager against PlayerState. The tests drive input
 * through Play.Run commands and read escorts through Play.Escort.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GUI.GameGui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EscortTests
{
    [Fact]
    public void AnEscortTurnsAndFiresItsFormationAtTheReloadDelay()
    {
        Play.MainScene();
        // Turning for 0.25 s leaves the escort 30° clockwise from up, since (sin 30°, cos 30°) ≈
        // (0.5, 0.87).
        Play.Run("key 1", "wait 1.1", "axis P1Move 1", "wait 0.25", "axis P1Move 0", "axis P1Shot 1");
        var escort = Play.Escort(1);
        Assert.Equal(0.5f, escort.transform.up.x, 2);
        Assert.Equal(0.87f, escort.transform.up.y, 2);

        Host.Frame();
        var gun = escort.GetComponentInChildren<BulletSpawner>();
        // Within one frame of holding P1Shot, the gun sets the Shot animator bool and plays its
        // particles.
        Assert.True(gun.GetComponent<Animator>().GetBool(Animator.StringToHash("Shot")));
        Assert.True(gun.GetComponent<ParticleSystem>().isPlaying);
        Play.Run("wait 1", "axis P1Shot 0");
        var bullets = Play.All<BulletMovement>();
        // One second of holding fire leaves 8 bullets, all heading along the escort's up
        // direction.
        Assert.Equal(8, bullets.Length);
        Assert.All(bullets, b => Assert.True(Play.Facing(b.transform.up, escort.transform.up) > 0.999f));
        var first = bullets[0].transform.position;
        Host.Frame();
        // One frame of 1/60 s moves a bullet 8/60 along up, so bullets fly at 8 units per second.
        Assert.Equal(first + escort.transform.up * (8f / 60f), bullets[0].transform.position);
        Play.Run("wait 1.7");
        Assert.NotEmpty(Play.All<BulletMovement>());
        Play.Run("wait 0.3");
        // Bullets still exist 1.7 s after firing stops and are all gone by 2.0 s.
        Assert.Empty(Play.All<BulletMovement>());
    }

    [Fact]
    public void HomingBulletsTurnTowardTheEnemyNearestTheShip()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        // Next twice from HeavyDps reaches Healer, and 5.2 s covers the 3.5 + 1.7 s class swap.
        Play.Run("key 1", "wait 1.1", "click Player1", "wait 0.1", "click ClassChange1", "click Next1", "click Next1", "click Healer1", "wait 5.2");
        Assert.Equal(MiniPlayerType.Healer, Play.Escort(1).Type);

        // Escort 1 fires up from (0, 1.8): the enemy above is nearer the bullets, the one below nearer the ship.
        var enemy = Play.EnemyPrefabs().First();
        Object.Instantiate(enemy, new Vector3(0f, 7f, 0f), Quaternion.identity);
        // The enemy at (0, 7) is 5.2 from the escort and 7 from the ship, while the one at (0, -5)
        // is 6.8 and 5, so only the second is nearest the ship.
        var target = Object.Instantiate(enemy, new Vector3(0f, -5f, 0f), Quaternion.identity);
        Play.Run("axis P1Shot 1", "wait 0.5");
        var bullets = Play.All<BulletMovementFollower>();
        Assert.NotEmpty(bullets);
        Assert.All(bullets, b => Assert.True(Play.Facing(b.transform.up, target.transform.position - b.transform.position) > 0.99f));
    }

    [Fact]
    public void ExplosiveBulletsHurtEveryEnemyInTheirRadiusAndTheExplosionIsRemoved()
    {
        Play.MainScene();
        Play.SpawningDelay(0.5f);
        // HeavyDps is the class the panel shows first, so it is clicked without paging.
        Play.Run("key 1", "wait 1.1", "click Player1", "wait 0.1", "click ClassChange1", "click HeavyDps1", "wait 5.2");
        Assert.Equal(MiniPlayerType.HeavyDps, Play.Escort(1).Type);
        Play.Aim(1, Play.Find<EnemySpawner>().transform);
        Play.Run("axis P1Shot 1");

        var hurt = new List<EnemyBody>();
        var before = new Dictionary<EnemyBody, int>();
        // Hit points are recorded before each frame, and the loop stops at the first frame in
        // which any enemy loses some.
        for (int frame = 0; frame < 600 && hurt.Count == 0; frame++)
        {
            before = Play.All<EnemyBody>().ToDictionary(b => b, b => b.HitPoints);
            Host.Frame();
            hurt = before.Keys.Where(b => b.HitPoints < before[b]).ToList();
            // Each loss in that frame is a multiple of 15 or takes the enemy to 0.
            Assert.All(hurt, b => Assert.True(b.HitPoints == 0 || (before[b] - b.HitPoints) % 15 == 0));
        }
        System.Func<EnemyBody, EnemyBody, float> apart = (a, b) => Vector3.Distance(a.transform.position, b.transform.position);
        // An enemy counts as struck when every enemy within 2.4 of it, itself included, was hurt
        // in that frame.
        var struck = hurt.Where(c => before.Keys.Where(b => apart(b, c) < 2.4f).All(hurt.Contains)).ToList();
        Assert.NotEmpty(struck);
        // Every hurt enemy lies within 2.5 + 0.8 + 0.1 = 3.4 of some struck enemy.
        Assert.All(hurt, b => Assert.Contains(struck, c => apart(b, c) < 2.5f + 0.8f + 0.1f));

        Assert.NotEmpty(Play.All<ParticleDeleter>());
        Play.Run("axis P1Shot 0");
        // The explosions, found by their ParticleDeleter, are all gone within 1.5 s after firing
        // stops.
        Assert.True(Play.Until(() => Play.All<ParticleDeleter>().Length == 0, 1.5f));
    }

    [Fact]
    public void NumberKeysBringAnEscortOutAndBackUnlessItIsDestroyed()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        var escort = Play.Escort(1);
        Play.Run("key 1", "wait 1.1");
        Assert.True(escort.IsInGame);
        Assert.Equal(1.5f, escort.transform.localPosition.y, 2);

        Play.Run("key 1", "wait 0.5");
        // Going back takes about a second: y is between 0.6 and 1.4 at 0.5 s, and the escort is
        // out of the game below 0.5 by 1.1 s.
        Assert.InRange(escort.transform.localPosition.y, 0.6f, 1.4f);
        Play.Run("wait 0.6");
        Assert.False(escort.IsInGame);
        Assert.True(escort.transform.localPosition.y < 0.5f);

        var second = Play.Escort(2);
        Play.Run("key 2", "wait 1.1");
        second.PlayerBody.DealDamage(1000);
        Play.Run("wait 1.1");
        Assert.False(second.IsInGame);
        // A destroyed escort leaves on its own, and key 2 does not bring it back out.
        Play.Run("key 2", "wait 1.1");
        Assert.False(second.IsInGame);
        Assert.True(second.transform.localPosition.y < 0.5f);
    }

    [Fact]
    public void UpgradeCostsMoneyAndBringsTheNextLevelAfterItsTime()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        var ship = Play.Find<MasterPlayerBase>();
        Play.Run("key 1", "wait 1.1", "click Player1", "wait 0.1");
        var old = Play.Escort(1);
        Play.Run("click Upgrade1", "wait 3.5");
        // At 3.5 s the money is still 100 and the old escort is still there; the 50 is taken by
        // the time the new level arrives.
        Assert.Equal(100, ship.CurrentMoney);
        Assert.True(old != null);

        Play.Run("wait 1.7");
        var upgraded = Play.Escort(1);
        Assert.True(old == null);
        Assert.Null(upgraded.NextLevel);
        Assert.True(upgraded.IsInGame);
        Assert.Equal(MiniPlayerType.FastDps, upgraded.Type);
        Assert.Equal(50, ship.CurrentMoney);
        Assert.Equal(3, Play.All<BulletSpawner>().Count(s => s.GetComponentInParent<MiniPlayerBase>() == upgraded));
        // The upgraded escort has 3 guns and is the top level, and the pivot count stays at 4.
        Assert.Equal(4, Play.All<MiniPlayerPivot>().Length);

        ship.CurrentMoney = 1000;
        Play.Run("click Player1", "wait 0.1");
        // Even with 1000 money, Upgrade stays disabled because there is no next level.
        Assert.False(Play.Find<Button>("Upgrade1").interactable);
    }

    [Fact]
    public void HealRepairsOverTimeAndBringsBackADestroyedEscort()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        Play.Run("key 1", "key 2", "wait 1.1", "click Player1", "wait 0.1");
        // Heal is disabled while the escort has full hit points.
        Assert.False(Play.Find<Button>("Heal1").interactable);
        var first = Play.Escort(1);
        first.PlayerBody.DealDamage(30);
        Play.Run("wait 0.1", "click Heal1", "wait 1.5");
        Assert.Contains("button Player1 [Repairing]", Play.Run("wait 0.1"));
        // After 1.5 s of repair, the escort has risen from 20 but not yet to 50; it is full and
        // Regular after 4 s more.
        Assert.InRange(first.PlayerBody.HitPoints, 21, 49);
        Play.Run("wait 4");
        Assert.Equal(50, first.PlayerBody.HitPoints);
        Assert.Equal(PlayerState.Regular, first.State);

        var second = Play.Escort(2);
        second.PlayerBody.DealDamage(1000);
        Assert.Contains("button Player2 [Destroyed]\n", Play.Run("wait 1.1"));
        Play.Run("click Player2", "wait 0.1", "click Heal2");
        // A healed destroyed escort flies out past y = 1.5, then settles at 1.5 with full hit
        // points.
        Assert.True(Play.Until(() => second.transform.localPosition.y > 1.5f, 8f));
        Assert.True(second.IsInGame);
        Assert.Equal(50, second.PlayerBody.HitPoints);
        Assert.Equal(1.5f, second.transform.localPosition.y, 2);
    }

    [Fact]
    public void ClassChangePanelWrapsAroundAndTheChosenClassComesInThreeSeconds()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        Play.Run("key 1", "wait 1.1", "axis P1Move 1", "wait 0.25", "axis P1Move 0", "click Player1", "wait 0.1", "click ClassChange1");
        var at = Play.Escort(1).transform.position;
        var classButtons = Play.Find<ClassesPanel>().ClassButtons;
        System.Func<string> shown = () => classButtons.Single(b => b.gameObject.activeInHierarchy).name;
        // The panel opens on HeavyDps; Previous wraps to Tank, and Next twice from HeavyDps gives
        // Healer.
        Assert.Equal("HeavyDps1", shown());
        Play.Run("click Previous1");
        Assert.Equal("Tank1", shown());
        Play.Run("click Next1");
        Assert.Equal("HeavyDps1", shown());
        Play.Run("click Next1", "click Next1");
        Assert.Equal("Healer1", shown());

        Play.Run("click Healer1", "wait 3.5");
        // The new class takes 3.5 to 5.2 s to arrive, and it comes back at the same place and
        // heading.
        Assert.Equal(MiniPlayerType.FastDps, Play.Escort(1).Type);
        Play.Run("wait 1.7");
        Assert.Equal(MiniPlayerType.Healer, Play.Escort(1).Type);
        Assert.True(Play.Escort(1).IsInGame);
        Assert.Equal(at.x, Play.Escort(1).transform.position.x, 2);
        Assert.Equal(at.y, Play.Escort(1).transform.position.y, 2);
        Assert.Equal(4, Play.All<MiniPlayerPivot>().Length);
    }

    [Fact]
    public void OperationsAreAllowedOnlyWhenTheirChecksHoldAndStatesOverrideInOrder()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        Play.Run("wait 0.1");
        var manager = Play.Find<MiniPlayersManager>();
        var ship = Play.Find<MasterPlayerBase>();
        var one = PlayerNumber.Player1;
        Assert.False(manager.CanUpgradePlayer(one));
        Assert.False(manager.CanChangePlayerClass(one));
        Assert.False(manager.CanHealPlayer(one));
        // Before an escort is out, no operation is allowed and its data reports NotInGame.
        Assert.Equal(PlayerState.NotInGame, manager.GetPlayerData(one).State);

        Play.Run("key 1", "key 2", "wait 1.1");
        Assert.True(manager.CanUpgradePlayer(one));
        Assert.True(manager.CanChangePlayerClass(one));
        ship.CurrentMoney = 49;
        // 49 money is below the 50 an upgrade takes, so upgrading is refused.
        Assert.False(manager.CanUpgradePlayer(one));
        ship.CurrentMoney = 100;

        Play.Escort(1).PlayerBody.DealDamage(1000);
        Play.Run("wait 1.1");
        Assert.Equal(PlayerState.Destroyed, manager.GetPlayerData(one).State);
        Assert.False(manager.CanUpgradePlayer(one));
        Assert.True(manager.CanHealPlayer(one));

        manager.HealPlayer(one);
        Play.Run("wait 0.5");
        Assert.Equal(PlayerState.Repairing, Play.Escort(1).State);
        // During repair, the escort itself reports Repairing while GetPlayerData reports
        // NotInGame.
        Assert.Equal(PlayerState.NotInGame, manager.GetPlayerData(one).State);
        Play.Escort(2).PlayerBody.DealDamage(10);
        // With escort 1 under repair, the damaged escort 2 allows no heal, upgrade or class
        // change.
        Assert.False(manager.CanHealPlayer(PlayerNumber.Player2));
        Assert.False(manager.CanUpgradePlayer(PlayerNumber.Player2));
        Assert.False(manager.CanChangePlayerClass(PlayerNumber.Player2));
    }
}
