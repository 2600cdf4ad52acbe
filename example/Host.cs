// The start of the game. It plays the host's part that Unity plays from its scene files: the build
// list of scenes, each scene made in code from the game's own classes with their public fields set
// (art and sound are blank placeholders), and typed commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// The position in this array is the build index: PlayerLoop.Start loads index 0, MainMenu, and
    /// LoadScene by name matches a path such as "Scenes/Level01" by its ending "/Level01".
    /// </summary>
    public static readonly string[] Scenes =
    {
        "Scenes/MainMenu", "Scenes/Level01", "Scenes/Level02", "Scenes/Level03", "Scenes/Level04", "Scenes/Level05",
        "Scenes/Level06", "Scenes/Level07", "Scenes/Level08", "Scenes/EndMenu", "Scenes/Levels", "Scenes/About",
        "Scenes/HowToPlay", "Scenes/CharacterSelection",
    };

    public static void Build(string path)
    {
        // The loop calls this with a path on each load, after killing the old scene's objects; the
        // default branch makes Level01 to Level08 and CharacterSelection, the last as the bonus
        // level.
        switch (path)
        {
            case "Scenes/MainMenu":
                Add<MainMenuController>(Place("Buttons"));
                Add<Music>(Place("Music"));
                Add<ExceptionHandler>(Place("ExceptionHandler"));
                break;
            case "Scenes/EndMenu":
            case "Scenes/About":
                Add<MainMenuController>(Place("Buttons"));
                break;
            case "Scenes/Levels":
                Add<LevelsButtonManager>(Place("Buttons"));
                Add<SceneToMainMenu>(Place("BackButton"));
                break;
            case "Scenes/HowToPlay":
                Add<SceneToMainMenu>(Place("BackButton"));
                break;
            default:
                Level(path == "Scenes/CharacterSelection");
                break;
        }
    }

    /// <summary>
    /// A level, or the bonus level with Birdie2 and thrown bombs. The camera shows 100 pixels a
    /// world unit; the ground's top is at y = -4.
    /// </summary>
    static void Level(bool bonus)
    {
        // With orthographicSize 5.4 the stub's 1080-pixel screen spans 10.8 units, so 100 pixels
        // make a unit: screen (360, 340) maps to ((360 - 960) / 100, (340 - 540) / 100) = (-6,
        // -2), where the bird sits.
        Add<Camera>(Place("Main Camera", 0, 0, -10), new { orthographicSize = 5.4f });
        // A circle of radius 1000 centred 1004 below the origin has its top at y = -4; having no
        // Rigidbody2D, it is the collider that stops falling bodies in the stub's physics.
        Add<CircleCollider2D>(Place("Ground", 0, -1004), new { radius = 1000f });
        // Body leaves gravityScale at 0, so the bird hangs at (-6, -2) until something changes it.
        var bird = Body("Bird", -6, -2, 0.5f);
        bird.AddComponent<AudioSource>();
        Add<LineRenderer>(bird, new { enabled = false });
        // Property names must match the script's public field names exactly, odd spellings
        // included, since Set looks each up with GetField. The bomb is a prefab kept outside the
        // scene, with gravityScale 1 only in the bonus level.
        var birdie = Add(bird, bonus ? typeof(Birdie2) : typeof(Birdie), new
        {
            directionToIntialPosForce = 300,
            bombPrefab = Add<BombController>(Body("Bomb", 0, 0, 0.3f, bonus ? 1 : 0, true), new { Thrown = bonus }),
            LaunchOffSet = Place("LaunchOffSet", -4.8f, -2).transform,
            TesionClip = new AudioClip { name = "tension" },
            LaunchClip = new AudioClip { name = "launch" },
        });
        var look = bird.AddComponent<SpriteRenderer>();
        if (bonus)
        {
            // Set only in the bonus level, on the Birdie2 just added.
            var characters = Enumerable.Range(0, 2).Select(i => new Character { characterName = "Character " + i, characterSprite = new Sprite { name = "character " + i } });
            Set(birdie, new { characterDB = new CharacterDB { characters = characters.ToArray() }, artworkSprite = look });
        }

        // One scene object shared by all four enemies, not a prefab.
        var particles = new GameObject("EnemyParticles", true);
        // The last two enemies overlap from the start: their centres are 0.8 apart, less than the
        // 1.0 of their radii.
        foreach (var (x, y) in new[] { (0.5f, -0.6f), (2f, -2f), (5f, -2f), (5.8f, -2f) })
            Add<Enemy>(Body("Enemy", x, y, 0.5f), new { EnemyParticles = particles });
        // The crate sits 3 units above the enemy at (2, -2), with no gravity.
        Add<Crate>(Body("Crate", 2, 1, 0.5f));
        // Only the numbered levels get a LevelController; its transition Animator is on the same
        // object.
        if (!bonus)
        {
            var loader = Place("LevelLoader");
            Add<LevelController>(loader, new { transition = loader.AddComponent<Animator>() });
        }
        foreach (var type in new[] { typeof(EnemyText), typeof(LevelText) })
        {
            var text = Place(type.Name);
            text.AddComponent<Text>();
            text.AddComponent(type);
        }
        Add<SceneToMainMenu>(Place("MenuButton"));
        Add<WalkScript>(Place("Cloud", -8, 4), new { movespeed = 0.01f });
    }

    static GameObject Place(string name, float x = 0, float y = 0, float z = 0, bool prefab = false)
    {
        // A prefab is made without joining the scene list, so it is neither updated nor found
        // until copied.
        var gameObject = new GameObject(name, prefab);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject Body(string name, float x, float y, float radius, float gravityScale = 0, bool prefab = false)
    {
        var gameObject = Place(name, x, y, 0, prefab);
        Add<Rigidbody2D>(gameObject, new { gravityScale });
        Add<CircleCollider2D>(gameObject, new { radius });
        return gameObject;
    }

    static T Add<T>(GameObject gameObject, object fields = null) where T : Component => (T)Add(gameObject, typeof(T), fields);

    static Component Add(GameObject gameObject, Type type, object fields)
    {
        var component = gameObject.AddComponent(type);
        if (fields != null) Set(component, fields);
        return component;
    }

    /// <summary>
    /// Sets public fields by name, as a scene file does.
    /// </summary>
    static void Set(object target, object fields)
    {
        // Only public instance fields are set; a property name with no such field makes GetField
        // return null, and SetValue then throws NullReferenceException.
        foreach (var field in fields.GetType().GetProperties()) target.GetType().GetField(field.Name).SetValue(target, field.GetValue(fields));
    }

    /// <summary>
    /// Presses a button: calls the public method of that name of a script in the active scene.
    /// </summary>
    public static bool Click(string button)
    {
        foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly keeps out inherited public methods such as StartCoroutine, so a button
            // name matches only a method the script's own class declares; scripts are tried in
            // scene order, the first match wins, and it is called with no arguments.
            var method = script.GetType().GetMethod(button, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null) continue;
            method.Invoke(script, null);
            return true;
        }
        return false;
    }

    static void Main()
    {
        // Invariant culture makes float.Parse and the status's numbers use a dot as the decimal
        // point whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var running = true;
        // A script's Application.Quit ends the loop after the current command's frame and status.
        Application.quitting += () => running = false;
        PlayerLoop.Start(Scenes, Build);
        Console.WriteLine(Status());
        for (string line; running && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "click":
                        // A missing button name throws IndexOutOfRangeException, caught below as
                        // an unknown command.
                        if (!Click(words[1])) Console.WriteLine($"no button {words[1]} in this scene");
                        break;
                    case "press":
                    case "drag":
                        // Press and drag both hold the mouse down at screen pixel coordinates; the
                        // loop sends OnMouseDown on the first down frame and OnMouseDrag after.
                        PlayerLoop.Mouse(new Vector3(float.Parse(words[1]), float.Parse(words[2])), true);
                        break;
                    case "release":
                        PlayerLoop.Mouse(Input.mousePosition, false);
                        break;
                    case "key":
                        // A name that is not a KeyCode throws ArgumentException; parsing is
                        // case-sensitive.
                        PlayerLoop.Key(Enum.Parse<KeyCode>(words[1]));
                        break;
                    case "wait":
                        // "wait 3" runs four frames in all, counting the one after every command.
                        for (int i = int.Parse(words[1]); i > 0; i--) PlayerLoop.Frame();
                        break;
                    case "save":
                        PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                        break;
                    default:
                        Console.WriteLine($"unknown command: {line}");
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine($"unknown command: {line}");
            }
            // Every line, unknown ones included, advances one frame, so input takes effect before
            // the status is printed.
            PlayerLoop.Frame();
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Scene and time; in a level, the bird, each text, and the live enemies and bombs.
    /// </summary>
    static string Status()
    {
        // Time.time is frames times 0.02, so 50 frames print t=1.00.
        var status = $"{SceneManager.GetActiveScene().name} t={Time.time:0.00}";
        // Outside the levels no bird exists, and only scene and time are printed.
        var bird = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(s => s is Birdie || s is Birdie2);
        if (bird == null) return status;
        var look = bird.GetComponent<SpriteRenderer>();
        var audio = bird.GetComponent<AudioSource>();
        status += $" bird={bird.transform.position} v={bird.GetComponent<Rigidbody2D>().velocity} color={look.color}"
            + $" sprite={look.sprite?.name ?? "-"} line={(bird.GetComponent<LineRenderer>().enabled ? "on" : "off")}"
            + $" audio={(audio.isPlaying ? audio.clip.name : "-")}";
        foreach (var text in Object.FindObjectsOfType<Text>()) status += $" \"{text.text}\"";
        return status + $" enemies={Object.FindObjectsOfType<Enemy>().Length} bombs={Object.FindObjectsOfType<BombController>().Length}";
    }
}
