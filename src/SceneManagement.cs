using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagement : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {




    }

    public void PlayGame()
    {
        SceneManager.LoadScene("GamePlay");
    }

    //Function Menu Game
    public void MenuGame()
    {
        SceneManager.LoadScene("GameMenu");
    }

    //Function Restart Game
    public void RestartGame()
    {

        // Reloads whichever scene is currently loaded, using its build index.
        Application.LoadLevel(Application.loadedLevel);

    }

    public void TutorialGame()
    {
        SceneManager.LoadScene("Tutorial");
    }



}
