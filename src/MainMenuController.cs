using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu button handlers; each scene path must be in the build settings.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    //This just simply loads the scenes that are required for the many different menu options
    public void QuitGame()
    {
        // Has no effect in the editor.
        Application.Quit();
    }

    public void StartGame()
    {
        // A new game counts levels and kills from zero.
        LevelText.levelCount = 0;
        EnemyText.enemyScore = 0;
        SceneManager.LoadScene("Scenes/Level01");
    }

    public void FromAboutToMainMenu()
    {
        SceneManager.LoadScene("Scenes/MainMenu");
    }

    public void FromMainMenuToAbout()
    {
        SceneManager.LoadScene("Scenes/About");
    }

    public void BonusLevel()
    {
        // The bonus entry leads to character selection, not a level.
        SceneManager.LoadScene("Scenes/CharacterSelection");
    }

    public void HowToPlay()
    {
        SceneManager.LoadScene("Scenes/HowToPlay");
    }

    public void Levels()
    {
        SceneManager.LoadScene("Scenes/Levels");
    }

    public void EndMenuClearToMainMenu()
    {
        SceneManager.LoadScene("Scenes/MainMenu");
    }

}
