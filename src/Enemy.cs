/*
 * Moves an enemy down at a random speed. Reaching y 2.25 costs the Town 5 health and removes it,
 * while being killed raises the score and may speed up spawning.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public enum Type
    {
        Blue,
        Orange,
        Purple
    }

    public Type type;

    private float speed = 1f;

    private float health = 1f;

    void Start()
    {
        // Speed falls between 0.5 and 1.5 units per second.
        speed = Random.Range(0.5f, 1.5f);
    }

    void Update()
    {
        transform.position -= new Vector3(0f, speed * Time.deltaTime, 0f);

        if (transform.position.y <= 2.25f) { Explode(); }
    }

    public void takeDamage(float d)
    {
        health -= d;

        if (health <= 0f) { Die(); }
    }

    public void Explode()
    {
        Town.takeDamage(5);

        Destroy(gameObject);
    }

    public void Die()
    {
        Town.score += 1;

        // Every tenth kill shortens spawning by 0.2 seconds, down to 0.2.
        if (Town.score % 10 == 0) { EnemySpawner.spawnDelay = Mathf.Max(EnemySpawner.spawnDelay - 0.2f, 0.2f); }

        Destroy(gameObject);
    }
}
