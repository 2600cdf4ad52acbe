using UnityEngine;

/// <summary>
/// Projectile: either thrown once with an impulse or moved straight along its right axis every
/// frame.
/// </summary>
public class BombController : MonoBehaviour
{
    /// <summary>
    /// Impulse strength when thrown, units per second otherwise.
    /// </summary>
    public float speed = 4f;

    /// <summary>
    /// Applied once in Start in local space, so it follows the spawn rotation.
    /// </summary>
    public Vector3 LaunchOffset;

    /// <summary>
    /// Read only in Start and Update; changing it after spawn switches movement mode from the next
    /// frame.
    /// </summary>
    public bool Thrown;

    void Start()
    {
        //If the attack is thrown, it represents the bird being thrown, otherwise it's just moving like a normal launched bullet
        if (Thrown)
        {
            //The direction the bird moves and launches the attack
            Vector2 direction = (transform.right + Vector3.up);

            //Here is where the acceleration happens to further launch the attacks at the enemies
            GetComponent<Rigidbody2D>().AddForce(direction * speed, ForceMode2D.Impulse);
        }

        //This launching bullet position is the offset the bird takes while firing the bullets
        transform.Translate(LaunchOffset);

        //The bullets on the screen get destroyed after their 5th second anywhere on the game frame
        Destroy(gameObject, 5f);
    }

    // Update until the bullets get destroyed
    void Update()
    {
        //If these bullets are not thrown then they just move straight forward
        if (!Thrown)
        {
            // Kinematic-style move ignores physics forces, but colliders still hit enemies.
            transform.position += transform.right * speed * Time.deltaTime;
        }
    }
}
