/*
 * Replaces whatever scene is open with the main menu scene, loaded by its path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneToMainMenu : MonoBehaviour
{
    public void SceneToMMenu()
    {
        SceneManager.LoadScene("Scenes/MainMenu");
    }
}
