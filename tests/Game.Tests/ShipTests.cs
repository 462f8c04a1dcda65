/*
 * Runs the game from its menu and main scene to check the ship and its surroundings. It covers
 * menu panels, flying, the HUD, game over and replay, pause, music, camera zoom, scenery and the
 * mana clamp. The tests check either the screen text returned by Play.Run or the state of scene
 * objects found with Play.Find.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests
{
    [Fact]
    public void MenuSwitchesPanelsAndPlayLoadsMainScene()
    {
        // This test opens the menu without MainScene, so it mutes the error stream and starts
        // Program itself.
        Console.SetError(TextWriter.Null);
        Program.Start();
        var menu = Play.Run("wait 0.1");
        Assert.Contains("button Play\n", menu);
        Assert.DoesNotContain("ControlsText", menu);

        // ShowControls swaps the menu for ControlsText and Back, and Back brings Play back.
        var controls = Play.Run("click ShowControls", "wait 0.1");
        Assert.Contains("text ControlsText", controls);
        Assert.Contains("button Back\n", controls);
        Assert.DoesNotContain("button Play\n", controls);
        Assert.Contains("button Play\n", Play.Run("click Back", "wait 0.1"));

        var game = Play.Run("click Play", "wait 0.1");
        Assert.Contains("sprite MasterPlayer (0.00, 0.00)", game);
        Assert.DoesNotContain("button Play\n", game);
    }

    [Fact]
    public void TheShipFliesUpToMaxSpeedWhileTheWorldAndBackgroundMoveTheOtherWay()
    {
        Play.MainScene();
        var ship = Play.Find<MasterPlayerMovement>();
        Play.Run("axis Horizontal 1", "axis Vertical -1", "wait 1");
        // A full second of input leaves the ship still at zero; it only begins to move later.
        Assert.Equal(Vector3.zero, ship.Position);

        Assert.True(Play.Until(() => ship.Position != Vector3.zero, 4f));
        // The first movement is under 0.01, so the ship accelerates from rest.
        Assert.True(ship.Position.magnitude < 0.01f);
        Play.Run("wait 1");
        var before = ship.Position;
        Play.Run("wait 1");
        // At top speed the ship moves 3 units per second against the input: Horizontal 1 gives x
        // -3 and Vertical -1 gives y +3.
        Assert.Equal(new Vector3(-3f, 3f, 0f), ship.Position - before);
        Assert.Equal(ship.Position, Play.Find<EnemiesContainer>().transform.position);
        var offset = Play.Find<MeshRenderer>().material.GetTextureOffset("_MainTex");
        // The background offset follows Position × 0.1 / 20; for example, x = -3 gives -0.015.
        Assert.Equal(ship.Position.x * 0.1f / 20f, offset.x, 4);
        Assert.Equal(ship.Position.y * 0.1f / 20f, offset.y, 4);
    }

    [Fact]
    public void HudShowsBarsMoneyEscortButtonsScoreAndTheLightByHealth()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        var screen = Play.Run("wait 1.5");
        // These are the starting values: 300 hit points, 100 mana, 100 money and score 1.
        Assert.Contains("slider HpBar 300/300\n", screen);
        Assert.Contains("slider ManaBar 100/100\n", screen);
        Assert.Contains("text MoneyPanel: 100\n", screen);
        Assert.Contains("text ScoreText: Your score: 1\n", screen);
        Assert.Contains("text Player1Text: 1\n", screen);
        Assert.Contains("button Player1 [NotInGame] (not interactable)\n", screen);

        var ship = Play.Find<MasterPlayerBase>();
        // These changes give 300 - 225 = 75 hit points, 105 money and 100 - 40 = 60 mana, and the
        // escort then takes 10 of its 50.
        ship.Body.DealDamage(225);
        ship.CurrentMoney += 5;
        ship.AddMana(-40);
        Play.Run("key 1", "wait 1.1");
        Play.Escort(1).PlayerBody.DealDamage(10);
        screen = Play.Run("wait 0.1");
        Assert.Contains("slider HpBar 75/300\n", screen);
        Assert.Contains("slider ManaBar 60/100\n", screen);
        Assert.Contains("text MoneyPanel: 105\n", screen);
        Assert.Contains("text Player1Text: \n", screen);
        Assert.Contains("slider Player1Hp 40/50\n", screen);
        // Once the escort is out, its key label is blank and its button shows its class.
        Assert.Contains("button Player1 [FastDps]\n", screen);
        // At 75/300, a quarter of full health, the light is (0.75, 0.25, 0); the colours are
        // compared as strings.
        Assert.Equal(new Color(0.75f, 0.25f, 0f).ToString(), Play.Find<MasterPlayerLightColorUpdater>().GetComponent<SpriteRenderer>().color.ToString());
    }

    [Fact]
    public void TheShipsDeathEndsTheGameAndPlayAgainReloads()
    {
        Play.MainScene();
        Play.Run("wait 1.5");
        var ship = Play.Find<MasterPlayerBase>();
        ship.Body.DealDamage(1000);
        var screen = Play.Run("wait 0.1");
        Assert.Contains("text ScoreText: Your score: 1\n", screen);
        Assert.DoesNotContain("sprite MasterPlayer", screen);
        Assert.DoesNotContain("sprite ShipLight", screen);
        Assert.Contains("sprite GameOverExplosion(Clone) (0.00, 0.00)", screen);
        // After death, the ship and its light are gone, an explosion sits at the origin and no
        // AudioSource is left.
        Assert.Empty(Play.All<AudioSource>());
        Assert.True(Play.Find<MoveCamera>().GetComponent<Animator>().GetBool(Animator.StringToHash("GameOver")));
        Assert.Contains("text ScoreText: Your score: 1\n", Play.Run("wait 2.5"));
        // PlayAgain is still absent 2.9 s after death and shows by 3.1 s.
        Assert.DoesNotContain("PlayAgain", Play.Run("wait 0.3"));

        screen = Play.Run("wait 0.2");
        Assert.Contains("button PlayAgain\n", screen);
        Assert.Contains("text ScoreText: Your score: 1\n", screen);
        // PlayAgain reloads with the ship at the origin and full hit points.
        screen = Play.Run("click PlayAgain", "wait 0.1");
        Assert.Contains("sprite MasterPlayer (0.00, 0.00)", screen);
        Assert.Contains("slider HpBar 300/300\n", screen);
        Assert.DoesNotContain("PlayAgain", screen);
    }

    [Fact]
    public void PauseShowsThePauseCanvasAndResumeHidesIt()
    {
        Play.MainScene();
        Assert.DoesNotContain("Resume", Play.Run("wait 0.1"));
        Assert.Contains("button Resume\n", Play.Run("click Pause", "wait 0.1"));
        Assert.DoesNotContain("Resume", Play.Run("click Resume", "wait 0.1"));
    }

    [Fact]
    public void MusicPlaysOneTrackAtATimeAndThenADifferentOne()
    {
        Play.MainScene();
        // Seed 1 gives the same first two picks of three, so a pick that keeps the ended track repeats it.
        Scenes.Set(Play.Find<AudioManager>(), "r", new System.Random(1));
        Play.SpawningDelay(1000f);
        Play.Run("wait 0.1");
        var first = Assert.Single(Play.All<AudioSource>());
        Assert.True(first.isPlaying);
        // Only one source exists at a time; its track ends within 31 s, and one frame later a
        // source with another name plays.
        Assert.True(Play.Until(() => !first.isPlaying, 31f));
        Host.Frame();
        var next = Assert.Single(Play.All<AudioSource>());
        Assert.NotEqual(first.name, next.name);
        Assert.True(next.isPlaying);
    }

    [Fact]
    public void TheWheelZoomsSmoothlyTowardATargetKeptInThreeToTen()
    {
        Play.MainScene();
        var camera = Play.Find<Camera>();
        Play.Run("wait 0.1", "scroll 3", "wait 0.05");
        // After 0.05 s the size is 4.5 on its way, and after 1 s it rests at 3, the bottom of the
        // range.
        Assert.Equal(4.5f, camera.orthographicSize, 3);
        Play.Run("wait 1");
        Assert.Equal(3f, camera.orthographicSize);
        Play.Run("scroll -20", "wait 0.4");
        // Scrolling -20 sets the top target of 10; the size is about 7 at 0.4 s and exactly 10 by
        // 0.9 s.
        Assert.InRange(camera.orthographicSize, 6.9f, 7.1f);
        Play.Run("wait 0.5");
        Assert.Equal(10f, camera.orthographicSize);
    }

    [Fact]
    public void SceneryMovesAndTheHangarTurnsOnlyDuringAnOperation()
    {
        Play.MainScene();
        Play.SpawningDelay(1000f);
        Play.Run("wait 0.1");
        var planet = Play.Find<Planet>().transform.up;
        var asteroid = Play.Find<AsteroidTest>().transform.position;
        var drifter = Play.Find<Enemytest>().transform.position;
        var hangar = Play.Find<MasterPlayerHangarRotator>().transform;
        Play.Run("key 1", "wait 1.1");
        // Over the wait the planet turns and the two scenery objects shift by (1.65, 3.3) and (0,
        // -1.1), while the hangar stays upright.
        Assert.True(Play.Facing(Play.Find<Planet>().transform.up, planet) < 0.999f);
        Assert.True(Vector3.Distance(Play.Find<AsteroidTest>().transform.position - asteroid, new Vector3(0.5f, 1f, 0f) * 3.3f) < 0.01f);
        Assert.True(Vector3.Distance(Play.Find<Enemytest>().transform.position - drifter, new Vector3(0f, -1.1f, 0f)) < 0.01f);
        Assert.Equal(Vector3.up, hangar.up);

        Play.Escort(1).PlayerBody.DealDamage(10);
        Play.Run("click Player1", "wait 0.1", "click Heal1", "wait 1");
        // During the heal, the hangar has turned 90° about the z axis.
        Assert.Equal(Quaternion.AngleAxis(90f, Vector3.forward) * Vector3.up, hangar.up);
    }

    [Fact]
    public void AddManaClampsToZeroAndTheMaximum()
    {
        Play.MainScene();
        Play.Run("wait 0.1");
        var ship = Play.Find<MasterPlayerBase>();
        ship.AddMana(-150);
        // 100 - 150 clamps to 0, 0 + 30 gives 30, and 30 + 500 clamps to the maximum of 100.
        Assert.Equal(0, ship.CurrentMana);
        ship.AddMana(30);
        Assert.Equal(30, ship.CurrentMana);
        ship.AddMana(500);
        Assert.Equal(100, ship.CurrentMana);
    }
}
