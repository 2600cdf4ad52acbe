using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Slingshot bird: dragged by mouse, launched back toward its start point on release, and restarts
/// the scene when off screen, stalled, or on R.
/// </summary>
public class Birdie : MonoBehaviour
{
    //References
    private Vector3 startingPos;
    /// <summary>
    /// Set on release; its length grows with drag distance, so a longer pull gives a stronger
    /// launch.
    /// </summary>
    private Vector2 directionToIntialPos;

    //Stats
    public int directionToIntialPosForce;

    //State
    bool birdLaunched;

    //Launching Stuff
    public BombController bombPrefab;
    public Transform LaunchOffSet;

    //Time stuff
    float timeSinceLaunch;

    AudioSource source;
    public AudioClip TesionClip;
    public AudioClip LaunchClip;

    void Awake()
    {
        //set all the references to the birds itself (startingPos and source)
        startingPos = transform.position;
        // Awake records startingPos before any drag, so it stays the rest point of the sling and
        // the line end.
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        //The line renderer component gets set to the position of the birds
        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        // Point 1 stays at the rest position, so the line shows the stretched band from bird to
        // sling.
        GetComponent<LineRenderer>().SetPosition(1, startingPos);

        //These are all checks to see if the bird is still on the screen and if the player wants to restart from pressing the r button, the level will restart if so
        if (transform.position.x <= -40 || transform.position.x >= 40 || transform.position.y <= -17 || transform.position.y >= 14 || timeSinceLaunch >= 3 || Input.GetKeyDown(KeyCode.R))
        {
            // Reloading by name resets every static-free object, but enemyScore and levelCount are
            // static and keep their values.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        //Checks if the bird has been launched yet or not, it adds a time point until the bird is destroyed and level is reset
        if (birdLaunched)
        {
            // Only near-stillness counts, and time is never reset, so short pauses add up toward
            // the 3 second restart.
            if (GetComponent<Rigidbody2D>().velocity.magnitude < 0.1f)
            {
                timeSinceLaunch += Time.deltaTime;
            }
        }

        //Launches the explosive straight forward when the user presses the space key
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space fires even before launch or while dragging; there is no cooldown, so each
            // press spawns one bomb.
            Instantiate(bombPrefab, LaunchOffSet.position, transform.rotation);
        }
    }

    void OnMouseDown()
    {
        //Changes the color of the bird to blue when selected
        GetComponent<SpriteRenderer>().color = Color.blue;

        //Enables the line renderer for the beginning stretch back of the bird
        GetComponent<LineRenderer>().enabled = true;

        //Bungee tension string stretch sound becomes playable
        source.clip = TesionClip;
        source.Play();
    }

    void OnMouseUp()
    {
        //The bird now has force placed on it to send it flying backwards to where it should be
        birdLaunched = true;

        //Changes the color of the bird back to white
        GetComponent<SpriteRenderer>().color = Color.white;

        //The direction that the bird goes towards is based upon those two said things below in a bit of code
        directionToIntialPos = startingPos - transform.position;
        // Force scales with the drag offset, e.g. a pull of (-3, -1) with force 100 pushes (300,
        // 100).
        GetComponent<Rigidbody2D>().AddForce(directionToIntialPos * directionToIntialPosForce);
        // Gravity is only switched on here, so the bird presumably rests without falling until
        // release.
        GetComponent<Rigidbody2D>().gravityScale = 1f;

        //After the user unclicks from the bird, the line renderer is then disabled so it follows it
        GetComponent<LineRenderer>().enabled = false;

        //After that, a snapping sound is played after the bird launches
        source.clip = LaunchClip;
        source.Play();
    }

    void OnMouseDrag()
    {
        //The bird can be dragged to the mouse wherever the user clicks it
        Vector2 ClickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Z is pinned to 0 because ScreenToWorldPoint returns the camera's depth.
        transform.position = new Vector3(ClickPosition.x, ClickPosition.y, 0);
    }

}
