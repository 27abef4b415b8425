/*
 * Drives the necromancer selection screen. It keeps the index of the shown necromancer and the
 * chosen ritual level, and fills NecroPanel for the current pick. It locks any pick whose progress
 * requirement, read from PlayerGameSettings.MaxRitualLevel, is not met. Arrow buttons reach it
 * through the static Instance set in Awake. On each arrow press a fresh necromancer is built and
 * handed to the panel before the lock check runs; that check then shows or hides the panel texts
 * and the begin button.
 */
using DarkTonic.MasterAudio;
using MEC;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using static DarkTonic.MasterAudio.MasterAudio;

public class NecromancerSelection : MonoBehaviour
{
    [SerializeField]
    public NecromancerPanel NecroPanel;

    /// <summary>
    /// Index of the shown necromancer, kept from 1 to 4: 1 Rhal, 2 TelTal, 3 Adjov, 4 Springstep.
    /// </summary>
    public int NecroSelectionNumber = 1;

    public GameObject LeftSelectNecroButton;
    public GameObject RightSelectNecroButton;

    public GameObject LeftSelectRitualButton;
    public GameObject RightSelectRitualButton;

    public TMPro.TextMeshProUGUI RitualLevelText;
    public TMPro.TextMeshProUGUI RitualLevelDescription;

    public int RitualLevel;

    public Image LockedBG;
    public TMPro.TextMeshProUGUI LockedMessageText;
    public GameObject BeginButtonGO;

    public static NecromancerSelection Instance { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        // Init Default Necromancer    
        NecroPanel.init(new Necromancer_Rhal());

        // Starts from the saved selected level without the clamping that RitualSelectionButton
        // applies.
        RitualLevel = OptionsMenuController.Instance.PlayerGameSettings.RitualLevelSelected;
        UpdateRitualDisplayText();

        // Rhal, shown for index 1, has no lock, so the screen starts unlocked.
        LockNecroSelection(false,0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Awake()
    {
        // The first instance becomes Instance; any later one destroys its own GameObject, so the
        // static reference keeps pointing at a single screen.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        
    }

    public void BackButton()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the save file before starting the main game transition; File.Delete raises no error
    /// when the file does not exist, so a first run reaches the transition as well.
    /// </summary>
    public void BeginButton()
    {
        // DELETE their save game so they don't jump into the middle of a game!
        System.IO.File.Delete(Application.persistentDataPath + "/PlayerSave.json");


        Timing.RunCoroutine(GameManager.Instance._MainGameTransition());
    }


    /// <summary>
    /// Triggers from the Left and Right arrow keys on the Necromancer Screen
    /// </summary>
    /// <param name="amount"></param>
    public void NecromancerSelectionButton(int amount)
    {
        // Wraps without a modulo: any result below 1 becomes 4 and any result above 4 becomes 1,
        // e.g. 1 + -1 = 0 gives 4, and 4 + 1 = 5 gives 1.
        NecroSelectionNumber = NecroSelectionNumber + amount;

        if (NecroSelectionNumber < 1)
        {
            NecroSelectionNumber = 4;
        }

        if (NecroSelectionNumber >4)
        {
            NecroSelectionNumber = 1;

        }

        // Each pick builds a new instance, so the panel's Init call gives it new relic objects.
        // The panel is filled before the lock check, which may then hide its texts.
        if (NecroSelectionNumber == 1)
        {
            NecroPanel.init(new Necromancer_Rhal());
            CheckNecromancersLockBasedOnProgression(typeof(Necromancer_Rhal));
        }


        if (NecroSelectionNumber == 2)
        {
            NecroPanel.init(new Necromancer_TelTal());
            CheckNecromancersLockBasedOnProgression(typeof(Necromancer_TelTal));

        }


        if (NecroSelectionNumber == 3)
        {
            NecroPanel.init(new Necromancer_Adjov());
            CheckNecromancersLockBasedOnProgression(typeof(Necromancer_Adjov));

        }

        if (NecroSelectionNumber == 4)
        {
            NecroPanel.init(new Necromancer_Springstep());
            CheckNecromancersLockBasedOnProgression(typeof(Necromancer_Springstep));

        }

    }

    public void RitualSelectionButton(int amount)
    {
        // Clamps in this order: at least 0, at most MaxRitualLevel, at most 9, then forced to 0 in
        // the demo. E.g. level 2 with amount +1 and MaxRitualLevel 2 gives 3, which is cut back to
        // 2.
        RitualLevel = RitualLevel + amount;

        if (RitualLevel < 0)
        {
            RitualLevel = 0;
        }

        if (RitualLevel > OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel)
        {
            RitualLevel = OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel;
        }

        if (RitualLevel > 9)
        {
            RitualLevel = 9;
        }


        // LOCKED ONLY TO RITUAL LEVEL 0 FOR THE DEMO!
        if (GameManager.Instance.Demo == true)
        {
            RitualLevel = 0;
        }

        UpdateRitualDisplayText();
    }

    private void UpdateRitualDisplayText()
    {
        // The label is the localized RitualLevel entry plus the number. The description key is
        // built from the level, e.g. level 3 reads the entry RitualLevel_3.
        RitualLevelText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("RitualLevel").Value + " " + RitualLevel.ToString();
        RitualLevelDescription.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("RitualLevel_" + RitualLevel.ToString()).Value;
    }

    /// <summary>
    /// Each gated necromancer compares MaxRitualLevel to a threshold; below it, the pick is locked
    /// and the shown requirement is one lower. TelTal needs 1 and shows 0, Adjov needs 2 and shows
    /// 1, Springstep needs 3 and shows 2. The early returns keep the unlock call at the end from
    /// undoing a lock.
    /// </summary>
    private void CheckNecromancersLockBasedOnProgression(System.Type necroType)
    {
        if (necroType == typeof(Necromancer_TelTal))
        {
            if (OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel < 1)
            {
                LockNecroSelection(true, 0);
                return;
            }
        }

        if (necroType == typeof(Necromancer_Adjov))
        {
            if (OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel < 2)
            {
                LockNecroSelection(true, 1);
                return;
            }
        }

        if (necroType == typeof(Necromancer_Springstep))
        {
            if (OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel < 3)
            {
                LockNecroSelection(true, 2);
                return;
            }
        }

        // Rhal, and any necromancer that passed its check, ends here unlocked.
        LockNecroSelection(false, 0);

    }

    /// <summary>
    /// Toggles the same seven panel elements together with LockedBG and BeginButtonGO, so a locked
    /// pick cannot be started. NecromancerImage stays visible in both states.
    /// </summary>
    private void LockNecroSelection(bool LockSelection, int RitualLevelRequired)
    {
        if (LockSelection)
        {
            LockedBG.gameObject.SetActive(true);

            NecroPanel.NecroName.enabled = false;
            NecroPanel.Relic1Image.enabled = false;
            NecroPanel.Relic2Image.enabled = false;
            NecroPanel.Relic1Name.enabled = false;
            NecroPanel.Relic2Name.enabled = false;
            NecroPanel.Relic1DescriptionText.enabled = false;
            NecroPanel.Relic2DescriptionText.enabled = false;

            // The message is two localized parts with RitualLevelRequired between them, separated
            // by spaces.
            LockedMessageText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("MainMenu_NecroSelection_Requirement_P1").Value +" "+ RitualLevelRequired+ " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("MainMenu_NecroSelection_Requirement_P2").Value;

            // Turn off the begin button

            BeginButtonGO.SetActive(false);

        }
        else
        {
            // Mirrors the locked branch, so moving from a locked pick to an unlocked one restores
            // every hidden element.
            NecroPanel.NecroName.enabled = true;
            NecroPanel.Relic1Image.enabled = true;
            NecroPanel.Relic2Image.enabled = true;
            NecroPanel.Relic1Name.enabled = true;
            NecroPanel.Relic2Name.enabled = true;
            NecroPanel.Relic1DescriptionText.enabled = true;
            NecroPanel.Relic2DescriptionText.enabled = true;

            LockedBG.gameObject.SetActive(false);

            BeginButtonGO.SetActive(true);


        }
    }
}
