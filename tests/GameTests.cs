/*
 * xUnit tests that build the example scene through Program.Boot, place enemies straight from the
 * prefabs and step Engine.Frame with fixed times. They then check the town's health, the beam's
 * aim and length, kills by colour, spawn timing and lanes, the spawn delay, restart and quit, and
 * the button layout. Program's static fields and the statics of Town and EnemySpawner carry over
 * from test to test, so the constructor builds the scene once and resets it with Restart.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.Engine;
using static UnityEngine.Object;

// One class, as Town's state is static; each test starts as the restart button does.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, but town stays set after the first Boot, so Boot
    /// runs only once.
    /// </summary>
    public GameTests()
    {
        if (town == null) { Boot(); }
        town.Restart();
    }

    private static Enemy Spawn(Enemy.Type type, float x, float y) =>
        Instantiate(prefabs[(int)type], new Vector3(x, y, -0.5f), Quaternion.Euler(-45, 0, 0)).GetComponent<Enemy>();

    [Fact]
    public void LandingEnemyCostsTheTownFiveHealth()
    {
        Spawn(Enemy.Type.Orange, 1.87f, 2.3f);
        Frame(0.2f);
        Frame(0.2f);
        Assert.Empty(FindObjectsOfType<Enemy>());
        // One landed enemy takes health from 100 to 95; after a further 100 damage the bar reads
        // 0, not -5.
        Assert.Equal(95f, town.bar.value);
        Town.takeDamage(100);
        Frame(0.02f);
        Assert.Equal(0f, town.bar.value);
    }

    [Fact]
    public void SliderTurnsTheCannonAndTheBeamEndsOnTheEnemy()
    {
        // Each pair is a slider value and the expected tilt in degrees, read from the cannon's up
        // vector; each case starts from Restart.
        foreach (var (value, degrees) in new[] { (0f, 8f), (1, 2), (3, -2), (4, -8), (2, 0) })
        {
            town.Restart();
            cannon.turn.value = value;
            Frame(1f);
            Assert.Equal(degrees, MathF.Atan2(-cannon.transform.up.x, cannon.transform.up.y) * 180 / MathF.PI, 3);
        }
        var line = cannon.GetComponent<LineRenderer>();
        Assert.Equal(line.GetPosition(0), line.GetPosition(1));
        var enemy = Spawn(Enemy.Type.Blue, 0, 10);
        Frame(0.02f);
        // The beam stops about 0.5 from the enemy's centre, which is on the surface of its
        // collider sphere of radius 0.5.
        Assert.InRange(Vector3.Distance(line.GetPosition(1), enemy.transform.position), 0.45f, 0.55f);
        Assert.Equal(Vector3.Distance(line.GetPosition(0), line.GetPosition(1)), line.material.mainTextureScale.x);
    }

    [Fact]
    public void OnlyTheMatchingButtonKillsTheEnemyInTheBeam()
    {
        Spawn(Enemy.Type.Orange, 0, 10);
        Frame(0.02f);
        cannon.AttackBlue();
        cannon.AttackPurple();
        Frame(0.02f);
        Assert.Single(FindObjectsOfType<Enemy>());
        cannon.AttackOrange();
        Frame(0.02f);
        cannon.AttackOrange();
        Frame(0.02f);
        Assert.Empty(FindObjectsOfType<Enemy>());
        Assert.Equal("Score: 1", town.sText.text);
    }

    [Fact]
    public void EnemiesSpawnInTheLanesOnceTheDelayHasPassedAndFall()
    {
        int frames = 0;
        for (; FindObjectsOfType<Enemy>().Length == 0; frames++) { Frame(0.02f); }
        // 150 to 152 frames of 0.02 seconds is about the 3 second delay that Restart sets, as
        // asserted in the game over test.
        Assert.InRange(frames, 150, 152);
        var enemy = FindObjectsOfType<Enemy>()[0].transform;
        var start = enemy.position;
        Assert.Contains(start.x, new[] { -1.87f, 0f, 1.87f });
        Assert.Equal((27f, -0.5f, Quaternion.Euler(-45, 0, 0)), (start.y, start.z, enemy.rotation));
        Frame(1f);
        Assert.InRange(start.y - enemy.position.y, 0.5f, 1.5f);
    }

    [Fact]
    public void TheTenthKillShortensTheSpawnDelay()
    {
        // Each case gives the score before the kill, the delay, and the expected delay: the kill
        // that makes 10 cuts 3 to 2.8, the one that makes 9 changes nothing, and at 0.2 the kill
        // that makes 20 leaves it at 0.2.
        foreach (var (score, delay, shortened) in new[] { (8, 3f, 3f), (9, 3f, 2.8f), (19, 0.2f, 0.2f) })
        {
            (Town.score, EnemySpawner.spawnDelay) = (score, delay);
            Spawn(Enemy.Type.Blue, 0, 10).Die();
            Assert.Equal(shortened, EnemySpawner.spawnDelay, 4);
        }
    }

    [Fact]
    public void GameOverShowsTheEndScreenAndRestartAndQuitWork()
    {
        (Town.score, EnemySpawner.spawnDelay) = (10, 1f);
        Town.takeDamage(100);
        Spawn(Enemy.Type.Purple, 0, 20f);
        Frame(0.02f);
        Assert.True(town.endScreen.activeSelf);
        town.Restart();
        Frame(0.02f);
        Assert.Equal((100, 0, 3f, 0, false), (Town.health, Town.score, EnemySpawner.spawnDelay, FindObjectsOfType<Enemy>().Length, town.endScreen.activeSelf));
        bool quit = false;
        Application.quitting += () => quit = true;
        town.Quit();
        Assert.True(quit);
    }

    [Fact]
    public void UIScalerStacksTheSquareButtonsWithEvenGaps()
    {
        (Screen.width, Screen.height) = (1080, 1920);
        Frame(0.02f);
        // At width 1080 each button is 108 square; y steps by 127.2, which is 108 plus 19.2, and
        // the first sits 38.4 in from the corner.
        Assert.Equal("(108, 108) at (-38.4, 38.4), (108, 108) at (-38.4, 165.6), (108, 108) at (-38.4, 292.8)", string.Join(", ",
            new[] { scaler.blueButton, scaler.orangeButton, scaler.purpleButton }.Select(b => $"{b.sizeDelta} at {b.anchoredPosition}")));
    }
}
