using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One class, since Town's state is static: each test starts a game as the restart button does.</summary>
public class GameTests
{
    public GameTests()
    {
        if (Program.town == null) { Program.Boot(); }
        Program.town.Restart();
    }

    private static Enemy Spawn(Enemy.Type type, float x, float y) =>
        Object.Instantiate(Object.FindObjectsOfType<EnemySpawner>()[0].enemyPrefabs[(int)type],
            new Vector3(x, y, -0.5f), Quaternion.Euler(-45, 0, 0)).GetComponent<Enemy>();

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) { Engine.Frame(0.02f); }
    }

    [Fact]
    public void LandingEnemyCostsTheTownFiveHealth()
    {
        Spawn(Enemy.Type.Orange, 1.87f, 2.3f);
        Frames(10);
        Assert.Equal(95, Town.health);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.Equal(95f, Program.town.bar.value);
    }
}
