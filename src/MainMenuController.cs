/*
 * Menu button handlers that load the LevelOne scene or quit the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public void LoadLevelOne()
    {
        SceneManager.LoadScene("LevelOne");
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
