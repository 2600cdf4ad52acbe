using UnityEngine;

/// <summary>
/// Moves the object along x each frame without time scaling.
/// </summary>
public class WalkScript : MonoBehaviour
{
    public float movespeed;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Speed depends on frame rate; z is reset to 0.
        transform.position = new Vector3(transform.position.x + movespeed, transform.position.y);
    }
}
