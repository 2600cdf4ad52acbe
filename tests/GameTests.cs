/*
 * Plays the game through the example's own build list and scene builder. A static constructor
 * starts the loop once, and each test opens the scenes it needs with SceneManager. It then feeds
 * mouse, key or button input through small helpers that each run one frame, and checks objects
 * found in the scene. Engine state and the game's static counters persist from test to test, so
 * tests read counters first and assert changes, and they clear any saved data they set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played through the example's scenes: the bird rests at screen (360, 340), and
/// 100 pixels are a world unit.
/// </summary>
public class GameTests
{
    static GameTests() => PlayerLoop.Start(Host.Scenes, Host.Build);

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) PlayerLoop.Frame();
    }

    static void Open(string scene)
    {
        // A requested load happens at the end of a frame, so one frame is run to make the scene
        // active.
        SceneManager.LoadScene(scene);
        Run(1);
    }

    static void Mouse(float x, float y, bool down)
    {
        PlayerLoop.Mouse(new Vector3(x, y), down);
        Run(1);
    }

    /// <summary>
    /// Presses on the resting bird, drags it to (x, y) and lets go.
    /// </summary>
    static void Pull(float x, float y)
    {
        // Screen (360, 340) is world (-6, -2), the bird's centre, so the press lands on its
        // collider.
        Mouse(360, 340, true);
        Mouse(x, y, true);
        Mouse(x, y, false);
    }

    static void Key(KeyCode key)
    {
        PlayerLoop.Key(key);
        Run(1);
    }

    static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();
    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;
    static string Active => SceneManager.GetActiveScene().name;
    static string TextOf<T>() where T : Component => Find<T>().GetComponent<Text>().text;

    [Fact]
    public void MenuButtonsOpenTheirScreens()
    {
        foreach (var (from, button, to) in new[]
        {
            ("MainMenu", "StartGame", "Level01"), ("MainMenu", "Levels", "Levels"), ("MainMenu", "FromMainMenuToAbout", "About"),
            ("MainMenu", "HowToPlay", "HowToPlay"), ("MainMenu", "BonusLevel", "CharacterSelection"),
            ("About", "FromAboutToMainMenu", "MainMenu"), ("EndMenu", "EndMenuClearToMainMenu", "MainMenu"), ("HowToPlay", "SceneToMMenu", "MainMenu"),
        })
        {
            Open(from);
            Assert.True(Host.Click(button));
            Run(1);
            Assert.Equal(to, Active);
        }
        var quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Host.Click("QuitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void LevelSelectOpensEachLevel()
    {
        for (int level = 1; level <= 8; level++)
        {
            Open("Levels");
            Host.Click($"Level0{level}");
            Run(1);
            Assert.Equal($"Level0{level}", Active);
        }
    }

    [Fact]
    public void PullingTheBirdBackLaunchesItAtAnEnemy()
    {
        Open("Level01");
        var bird = Find<Birdie>();
        var look = bird.GetComponent<SpriteRenderer>();
        var line = bird.GetComponent<LineRenderer>();
        var audio = bird.GetComponent<AudioSource>();
        var body = bird.GetComponent<Rigidbody2D>();
        var score = EnemyText.enemyScore;

        Mouse(360, 340, true);
        Assert.Equal(Color.blue, look.color);
        Assert.True(line.enabled);
        Assert.Equal("tension", audio.clip.name);
        // (160, 240) is world (-8, -3), two units left of and one below the bird's rest point.
        Mouse(160, 240, true);
        Assert.Equal(new Vector3(-8, -3), line.GetPosition(0));
        Assert.Equal(new Vector3(-6, -2), line.GetPosition(1));

        Mouse(160, 240, false);
        Assert.Equal(Color.white, look.color);
        Assert.False(line.enabled);
        Assert.Equal("launch", audio.clip.name);
        Assert.Equal(1, body.gravityScale);
        // A pull of (2, 1) times the force 300, over one 0.02 s frame, less a frame of gravity.
        Assert.Equal(12, body.velocity.x, 3);
        Assert.Equal(6 - 9.81f * 0.02f, body.velocity.y, 3);

        // At 12 units a second the bird covers the 6.5 units to the enemy at x = 0.5 in about 0.54
        // s, within these 0.7 s.
        Run(35);
        Assert.Equal(3, Count<Enemy>());
        Assert.Equal($"Enemies: {score + 1}", TextOf<EnemyText>());
    }

    [Fact]
    public void TheLevelRestartsOnRLeavingTheScreenOrLyingStill()
    {
        Open("Level03");
        var bird = Find<Birdie>();
        Key(KeyCode.R);
        Assert.True(bird == null);
        Assert.Equal("Level03", Active);

        bird = Find<Birdie>();
        // World (-22, -3) is a pull of (16, 1), about 96 units a second to the right, far past the
        // screen's edge 9.6 units from its middle within the 1 s run.
        Pull(-640, 240);
        Run(50);
        Assert.True(bird == null);

        // With no pull the bird drops to the ground; 3 s of lying still, not of flight, restart.
        bird = Find<Birdie>();
        // Falling from y = -2, the bird stops on touching the ground (centre below -3.5) after
        // about 0.55 s, some 28 frames. 150 frames then leave it under 3 s still, and 190 leave it
        // over 3 s.
        Pull(360, 340);
        Run(150);
        Assert.False(bird == null);
        Run(40);
        Assert.True(bird == null);
        Assert.Equal("Level03", Active);
    }

    [Fact]
    public void SpaceFiresABombThatIsGoneAfterFiveSeconds()
    {
        Open("Level01");
        Key(KeyCode.Space);
        var bomb = Find<BombController>();
        // The bomb appears at the LaunchOffSet, (-4.8, -2).
        Assert.Equal(new Vector3(-4.8f, -2), bomb.transform.position);
        Run(50);
        // 4 units in 50 frames (1 s) is 4 units a second; y stays at -2 because the numbered
        // level's bomb has no gravity.
        Assert.Equal(-0.8f, bomb.transform.position.x, 3);
        Assert.Equal(-2, bomb.transform.position.y);
        // 246 frames, 4.92 s, have passed since Space.
        Run(195);
        Assert.False(bomb == null);
        // Moving along y = -2, the bomb meets the enemies at (2, -2), (5, -2) and (5.8, -2), but
        // passes 1.4 units below the one at (0.5, -0.6), beyond the 0.8 of their radii.
        Assert.Equal(1, Count<Enemy>());
        // Ten more frames take it past 5 s.
        Run(10);
        Assert.True(bomb == null);

        // The bonus bird's bombs are thrown forward and up.
        Open("CharacterSelection");
        Key(KeyCode.Space);
        Run(1);
        // The bonus level's bomb keeps the same 4 units a second forward but also leaves upward,
        // under gravity scale 1.
        Assert.Equal(4, Find<BombController>().GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(Find<BombController>().GetComponent<Rigidbody2D>().velocity.y > 3);
    }

    [Fact]
    public void ACrateKillsAnEnemyButEnemiesTouchingEachOtherLive()
    {
        Open("Level01");
        Run(1);
        // The enemies at (5, -2) and (5.8, -2) overlapped from the first frame and have collided,
        // yet all four are alive.
        Assert.Equal(4, Count<Enemy>());
        var score = EnemyText.enemyScore;

        // With no gravity the crate moves at 5 units a second and touches the enemy once their
        // centres are under 1 apart: after 2 units, 0.4 s or 20 frames.
        Find<Crate>().GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
        Run(30);
        Assert.Equal(3, Count<Enemy>());
        Assert.Equal($"Enemies: {score + 1}", TextOf<EnemyText>());
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "EnemyParticles");
    }

    [Fact]
    public void ClearingTheLevelLoadsTheNextAfterTheTransition()
    {
        Open("Level01");
        var levels = LevelText.levelCount;
        Pull(160, 240);
        Run(60);
        Assert.Equal(0, Count<Enemy>());
        Assert.Equal(new[] { "Start" }, Find<Animator>().triggers);
        Assert.Equal("Level01", Active);

        Run(50);
        // 50 more frames, 1 s, and Level02 is loaded with the level counter one higher.
        Assert.Equal("Level02", Active);
        Assert.Equal($"Damage: {levels + 1}", TextOf<LevelText>());

        // A new game counts from zero.
        Open("MainMenu");
        Host.Click("StartGame");
        // One frame loads Level01 at its end, and the next runs its scripts' Start.
        Run(2);
        Assert.Equal("Damage: 0", TextOf<LevelText>());
        Assert.Equal("Enemies: 0", TextOf<EnemyText>());
    }

    [Fact]
    public void TheBonusBirdShowsTheSavedCharacter()
    {
        PlayerPrefs.SetInt("selectedOption", 1);
        Open("CharacterSelection");
        Run(1);
        Assert.Equal("character 1", Find<Birdie2>().artworkSprite.sprite.name);

        PlayerPrefs.DeleteAll();
        Open("CharacterSelection");
        Run(1);
        Assert.Equal("character 0", Find<Birdie2>().artworkSprite.sprite.name);
        Pull(160, 240);
        Run(35);
        Assert.Equal(3, Count<Enemy>());
    }

    [Fact]
    public void MusicAndTheExceptionHandlerOutliveLoadsAndEchoExceptions()
    {
        Open("MainMenu");
        var music = Find<Music>();
        var handler = Find<ExceptionHandler>();
        var log = new List<(string, LogType)>();
        Application.LogCallback record = (message, stackTrace, type) => log.Add((message, type));
        Application.logMessageReceived += record;
        // 9 is past the two characters, so looking it up throws; the loop logs the
        // IndexOutOfRangeException, and the handler echoes its message as a plain log entry.
        PlayerPrefs.SetInt("selectedOption", 9);
        Host.Click("BonusLevel");
        Run(2);
        PlayerPrefs.DeleteAll();
        Application.logMessageReceived -= record;

        Assert.Equal("CharacterSelection", Active);
        Assert.False(music == null);
        Assert.False(handler == null);
        var (error, _) = Assert.Single(log, l => l.Item2 == LogType.Exception);
        Assert.StartsWith("IndexOutOfRangeException", error);
        Assert.Contains((error, LogType.Log), log);

        // The game goes on.
        Key(KeyCode.Space);
        Assert.Equal(1, Count<BombController>());
        Open("MainMenu");
        Run(1);
        // MainMenu's build adds a fresh Music on every load, so a count of one shows the kept one
        // and the new one did not both stay.
        Assert.Equal(1, Count<Music>());
    }

    [Fact]
    public void WalkScriptMovesItsObjectAlongXEachFrame()
    {
        Open("Level02");
        var walker = Find<WalkScript>();
        var x = walker.transform.position.x;
        Run(10);
        // Ten frames at 0.01 a frame move it 0.1 along x.
        Assert.Equal(x + 10 * walker.movespeed, walker.transform.position.x, 4);
    }
}
