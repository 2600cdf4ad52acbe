using UnityEngine;

/// <summary>
/// Dies on contact with a Birdie, Birdie2, Crate or BombController.
/// </summary>
public class Enemy : MonoBehaviour
{

    public GameObject EnemyParticles;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        bool isBird = collision.collider.GetComponent<Birdie>() != null || collision.collider.GetComponent<Birdie2>() != null;
        bool isCrate = collision.collider.GetComponent<Crate>() != null;
        bool isExplosive = collision.collider.GetComponent<BombController>() != null;

        void enemyDeath()
        {
            Destroy(gameObject);
            // Static counter, not reset between scenes.
            EnemyText.enemyScore++;
            Instantiate(EnemyParticles, transform.position, Quaternion.identity);
        }

        //If an enemy is hit with anything it will die
        if (isBird) enemyDeath();
        // A hit from two kinds in one collision still destroys once; the score may rise twice.
        if (isCrate) enemyDeath();
        if (isExplosive) enemyDeath();
    }

}
