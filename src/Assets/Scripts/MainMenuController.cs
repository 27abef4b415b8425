/*
 * Drives the main menu. It switches between the title text and the necromancer selection, opens
 * the settings and meta progression panels, and continues or quits the game. It also shifts a
 * background and a foreground object sideways with the mouse to give a parallax effect. Awake
 * keeps a single Instance and hides Continue when there is no save file. Start records the
 * starting positions and the screen scale factor that Update reads every frame, so Update relies
 * on Start having run first.
 */
using DG.Tweening;
using MEC;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public static MainMenuController Instance { get; private set; }

    // SAVE Read from Prefs
    string file = "PlayerSave.json";

    public GameObject ContinueButton;

    public GameObject MainMenuText;
    public GameObject NecromancerSelection;
    public GameObject NecroSelectionBG;
    public GameObject MetaProgPanel;

    public GameObject DemoWarning;
    public GameObject DemoWelcome;

    [SerializeField] private Transform background; // Parallax background
    [SerializeField] private Transform foregroundCharacter;  // Character or other FG element with opposite movement

    [SerializeField] private float backgroundSpeed = 0.02f; // Reduced for BG
    [SerializeField] private float foregroundSpeed = 0.05f; // Greater movement for FG
    [SerializeField] private float referenceScreenWidth = 1920f; // Reference Width

    private Vector3 initialBackgroundPos;
    private Vector3 initialForegroundPos;
    private float screenScaleFactor;

    /// <summary>
    /// When another instance already exists, only this component is destroyed, not its GameObject,
    /// and the save-file check below still runs.
    /// </summary>
    public void Awake()
    {
        Debug.Log("Awake");
        //Try to find the player prefs path
        if (Instance != null && Instance != this)
        {
            Destroy(this);
        }
        else
        {
            Instance = this;
        }


        // Continue is offered only when PlayerSave.json exists in the persistent data folder.
        if (!File.Exists(Application.persistentDataPath + "/" + file))
        {
            ContinueButton.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

        NecromancerSelection.SetActive(false);
        NecroSelectionBG.SetActive(false);
        MainMenuText.SetActive(true);
        MetaProgPanel.SetActive(false);

        initialBackgroundPos = background.position;
        initialForegroundPos = foregroundCharacter.position;

        // Scales the offsets to the screen width. On a 1280-wide screen the factor is 1280/1920 ≈
        // 0.667, so the movement shrinks to two thirds.
        screenScaleFactor = Screen.width / referenceScreenWidth;

        Timing.RunCoroutine(FadeCanvas.Instance._FadeIn());

        //Check if we are on Demo
        if(GameManager.Instance.Demo)
        {
            DemoWelcome.SetActive(true);
        }

    }
    void Update()
    {
        float mouseX = Input.mousePosition.x / Screen.width; // Normalized mouse position (0 to 1)

        // Parallax movement for background (less movement)
        float bgOffset = (mouseX - 0.5f) * backgroundSpeed * screenScaleFactor;
        // Both offsets have the same sign, so both layers move the same way, the foreground
        // further. At the far right of a 1920 screen, mouseX is 1, so the foreground moves
        // 0.5×0.05 = 0.025 and the background 0.01.
        float fgOffset = (mouseX - 0.5f) * foregroundSpeed * screenScaleFactor;

        // Only x changes; y and z stay at the positions recorded in Start.
        background.position = new Vector3(initialBackgroundPos.x + bgOffset, initialBackgroundPos.y, initialBackgroundPos.z);
        foregroundCharacter.position = new Vector3(initialForegroundPos.x + fgOffset, initialForegroundPos.y, initialForegroundPos.z);

    }

    public void NewGame()
    {
        NecromancerSelection.SetActive(true);
        NecroSelectionBG.SetActive(true);

        MainMenuText.SetActive(false);

        // Fades the foreground to 30% alpha while the selection is open. BackToMainMenu restores
        // full alpha.
        foregroundCharacter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
    }

    public void BackToMainMenu()
    {
        NecromancerSelection.SetActive(false);
        NecroSelectionBG.SetActive(false);
        MainMenuText.SetActive(true);

        foregroundCharacter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
    }

    public void ContinueGame()
    {
        // Continue starts GameManager's transition coroutine through MEC's Timing runner.
        Timing.RunCoroutine(GameManager.Instance._MainGameTransition());

    }

    public void Settings()
    {
        OptionsMenuController.Instance.InitSettings();
    }
    public void MetaProg()
    {
        MetaProgPanel.SetActive(true);
    }

    public void ExitGame()
    {
        Application.Quit();
    }



}
