using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Drives the title menu. Start hides everything, shows the title after waitUntilShowTitle seconds
/// and starts music after waitUntilPlayMenuMusic. StartGame shows both player panels and begins
/// polling each frame for the ready keys, F for player 1 and RightControl for player 2. Each press
/// marks that player ready and tints their text and controls image with their ready colour. Once
/// both flags are set, Update loads the Test scene.
/// </summary>
public class MenuUIController : Singelton<MenuUIController>
{
    [SerializeField]
    private GameObject titleContainer;
    [SerializeField]
    private GameObject player1Container;
    [SerializeField]
    private GameObject player2Container;
    [SerializeField]
    private float waitUntilShowTitle=3f;
    [SerializeField]
    private float waitUntilPlayMenuMusic = 4f;
    [Header("Player Settings")]
    [SerializeField]
    private TMP_Text player1Text;
    [SerializeField]
    private Image player1Controlls;
    [SerializeField]
    private Color player1ReadyColor;

    [Space(20)]
    [SerializeField]
    private TMP_Text player2Text;
    [SerializeField]
    private Image player2Controlls;
    [SerializeField]
    private Color player2ReadyColor;
    [Header("Menu Music settings")]
    [SerializeField]
    private AudioSource menuMusic;
    [SerializeField]
    private AudioSource buttonClickSound;

    private bool gameHasStarted;
    private bool player1Ready;
    private bool player2Ready;

    // Start is called before the first frame update
    void Start()
    {
        HideAllUiElements();
        StartCoroutine(ShowTitle());
        // Invoke looks the method up by its name string, so renaming PlayMenuMusic breaks this
        // call without a compile error.
        Invoke("PlayMenuMusic", waitUntilPlayMenuMusic );
    }

    // Update is called once per frame
    void Update()
    {
        // Ready keys are read only after StartGame, so pressing them earlier does nothing.
        if (gameHasStarted)
        {
            CheckIfPlayerReady();
        }
        if (player1Ready && player2Ready)
        {
            SceneManager.LoadScene("Test");
        }

    }
    private void HideAllUiElements()
    {
        titleContainer.gameObject.SetActive(false);
        player1Container.gameObject.SetActive(false);
        player2Container.gameObject.SetActive(false);
       
    }
    private IEnumerator ShowTitle()
    {
        yield return new WaitForSeconds(waitUntilShowTitle);
        titleContainer.gameObject.SetActive(true);
        
    }
    public void StartGame()
    {
        buttonClickSound.Play();
        gameHasStarted = true;
        player1Container.gameObject.SetActive(true);
        player2Container.gameObject.SetActive(true);
    }
    private void CheckIfPlayerReady()
    {
        // GetKeyDown is true only in the frame the key goes down. A later press replays the click,
        // and the ready flag stays set because nothing clears it.
        if (Input.GetKeyDown(KeyCode.F))
        {
            buttonClickSound.Play();
            player1Text.color = player1ReadyColor;
            player1Controlls.color = player1ReadyColor;
            player1Ready = true;
        }
        if (Input.GetKeyDown(KeyCode.RightControl))
        {
            buttonClickSound.Play();
            player2Text.color = player2ReadyColor;
            player2Controlls.color = player2ReadyColor;
            player2Ready = true;
        }
    }
    public void QuitGame()
    {
        // Application.Quit does nothing in the editor, so there the click sound is all that
        // happens.
        Application.Quit();
        buttonClickSound.Play();
    }
    private void PlayMenuMusic()
    {
        menuMusic.Play();
    }
    
}
