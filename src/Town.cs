/*
 * Holds the game's static health and score, shown each frame on a slider and a text. takeDamage
 * flags game over at zero health, and Update then shows the end screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Town : MonoBehaviour
{
    public static int health = 100;

    public static int score;

    public Slider bar;

    public Text sText;

    private static bool gameOver = false;

    public GameObject endScreen;

    void Start()
    {
        endScreen.SetActive(false);
    }

    void Update()
    {
        bar.value = Mathf.Clamp(health, 0, 100);

        sText.text = "Score: " + score;

        if (gameOver) { endScreen.SetActive(true); }
    }

    public static void takeDamage(int d)
    {
        health -= d;

        if (health <= 0) { gameOver = true; }
    }

    /// <summary>
    /// Statics outlive scene reloads, so they are reset before scene 0 is loaded again.
    /// </summary>
    public void Restart()
    {
        health = 100;
        score = 0;
        gameOver = false;
        EnemySpawner.spawnDelay = 3f;

        SceneManager.LoadScene(0);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
