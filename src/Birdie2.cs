using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Same bird as Birdie, plus a sprite chosen from the saved character selection.
/// </summary>
public class Birdie2 : MonoBehaviour
{
    //References
    private Vector3 startingPos;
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

    /// <summary>
    /// Must be assigned; UpdateCharacter reads it in Start with no null check.
    /// </summary>
    public CharacterDB characterDB;
    public SpriteRenderer artworkSprite;

    /// <summary>
    /// Falls back to 0 when no selection was ever saved.
    /// </summary>
    private int selectedOption = 0;

    AudioSource source;
    public AudioClip TesionClip;
    public AudioClip LaunchClip;

    void Awake()
    {
        //set all the references to the birds itself (startingPos and source)
        startingPos = transform.position;
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Start runs after Awake, so startingPos is fixed before the sprite changes.
    /// </summary>
    void Start()
    {
        //Sets the character to whatever the player selects from the character select world
        if (!PlayerPrefs.HasKey("selectedOption"))
        {
            selectedOption = 0;
        }
        else
        {
            Load();
        }

        // The index is used as saved; an out-of-range value depends on how getCharacter handles
        // it.
        UpdateCharacter(selectedOption);
    }

    private void Update()
    {
        //The line renderer component gets set to the position of the birds
        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        GetComponent<LineRenderer>().SetPosition(1, startingPos);

        //These are all checks to see if the bird is still on the screen and if the player wants to restart from pressing the r button, the level will restart if so
        if (transform.position.x <= -40 || transform.position.x >= 40 || transform.position.y <= -17 || transform.position.y >= 14 || timeSinceLaunch >= 3 || Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        //Checks if the bird has been launched yet or not, it adds a time point until the bird is destroyed and level is reset
        if (birdLaunched)
        {
            if (GetComponent<Rigidbody2D>().velocity.magnitude < 0.1f)
            {
                timeSinceLaunch += Time.deltaTime;
            }
        }

        //Launches the explosive straight forward when the user presses the space key
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Bombs spawn at LaunchOffSet with the bird's rotation, so they fire along its right
            // axis.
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
        // A zero-length pull gives zero force, leaving the bird still; the stall timer then
        // restarts the level.
        GetComponent<Rigidbody2D>().AddForce(directionToIntialPos * directionToIntialPosForce);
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
        transform.position = new Vector3(ClickPosition.x, ClickPosition.y, 0);
    }

    private void UpdateCharacter(int selectedOption)
    {

        //Updates whatever character sprite asset that the user might have selected
        Character character = characterDB.getCharacter(selectedOption);
        // Only the referenced SpriteRenderer changes, which may differ from the one recoloured on
        // click.
        artworkSprite.sprite = character.characterSprite;

    }

    /// <summary>
    /// Key must match the one written by the character select screen.
    /// </summary>
    private void Load()
    {
        //Loads the saved character selection
        selectedOption = PlayerPrefs.GetInt("selectedOption");
    }
}
