using UnityEngine;
using UnityEngine.SceneManagement;
public class InGameMenuController : MonoBehaviour
{
    [SerializeField]
    private GameObject inGameMenu;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowMenu();
        }
    }
    /// <summary>
    /// Time scale 0 freezes physics, coroutines and timed waits until ContinueGame sets it back.
    /// </summary>
    private void ShowMenu()
         {
             Time.timeScale = 0;
        inGameMenu.SetActive(true);

         }
    public void ContinueGame()
    {
        inGameMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void ExitGame()
    {
        // Time scale is reset before leaving, because it carries over into the next scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");

    }
}
