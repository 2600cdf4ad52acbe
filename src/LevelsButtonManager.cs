/*
 * Eight public, parameterless methods each replace the current scene with one fixed level scene,
 * named by its path under Scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsButtonManager : MonoBehaviour
{
    //Each level has a button on the levels screen, and each one loads its level
    public void Level01()
    {
        // Unlike MainMenuController.StartGame, these loads leave the static LevelText.levelCount
        // and EnemyText.enemyScore as they were, so counts carry over from earlier play.
        SceneManager.LoadScene("Scenes/Level01");
    }

    public void Level02()
    {
        SceneManager.LoadScene("Scenes/Level02");
    }

    public void Level03()
    {
        SceneManager.LoadScene("Scenes/Level03");
    }

    public void Level04()
    {
        SceneManager.LoadScene("Scenes/Level04");
    }
    public void Level05()
    {
        SceneManager.LoadScene("Scenes/Level05");
    }
    public void Level06()
    {
        SceneManager.LoadScene("Scenes/Level06");
    }
    public void Level07()
    {
        SceneManager.LoadScene("Scenes/Level07");
    }
    public void Level08()
    {
        SceneManager.LoadScene("Scenes/Level08");
    }
}
