using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the next build index once all enemies present at enable are destroyed.
/// </summary>
public class LevelController : MonoBehaviour
{
    public Animator transition;

    public float transitionTime = 1f;

    /// <summary>
    /// Snapshot; enemies spawned later are ignored. An empty array advances at once.
    /// </summary>
    Enemy[] enemies;

    /// <summary>
    /// Guards against starting the coroutine every frame during the transition.
    /// </summary>
    bool levelLoading;

    private void OnEnable()
    {
        // This grabs all the enemies in the level when it is enabled
        enemies = FindObjectsOfType<Enemy>();
    }

    //Once every enemy is gone, the next level gets loaded
    private void Update()
    {
        if (levelLoading)
        {
            return;
        }

        foreach (Enemy enemy in enemies)
        {
            // Destroyed Unity objects compare equal to null, so this detects removal.
            if (enemy != null)
            {
                return;
            }
        }
        levelLoading = true;
        LoadNextLevel();
    }

    void LoadNextLevel()
    {
        //Starts the transition to the next level and increments the level count
        StartCoroutine(LoadLevel(SceneManager.GetActiveScene().buildIndex + 1));
        // Incremented once per cleared level, shown by LevelText.
        LevelText.levelCount++;
    }

    IEnumerator LoadLevel(int levelIndex)
    {

        // The Animator needs a trigger named "Start".
        transition.SetTrigger("Start");

        //Gives the transition time for the level to end
        yield return new WaitForSeconds(transitionTime);

        //Level switch
        SceneManager.LoadScene(levelIndex);
    }
}
