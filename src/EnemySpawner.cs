/*
 * Spawns a random enemy prefab in one of three lanes whenever the timer passes spawnDelay. That
 * delay is static, so Enemy.Die can lower it and Town.Restart can reset it.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] enemyPrefabs;

    public static float spawnDelay = 3f;

    private float timer;

    private Vector3[] spawns = { new Vector3(-1.87f, 27f, -0.5f), new Vector3(0f, 27f, -0.5f), new Vector3(1.87f, 27f, -0.5f) };

    void Start()
    {
        timer = 0f;
    }

    void Update()
    {
        if (timer > spawnDelay)
        {
            timer = 0f;

            int i = Random.Range(0, 3);

            Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], spawns[i], Quaternion.Euler(-45, 0, 0));
        }

        timer += Time.deltaTime;
    }
}
