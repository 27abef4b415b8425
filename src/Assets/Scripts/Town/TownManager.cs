/*
 * Runs the town scene as a singleton. On start it hides every rollover and the tooltip background,
 * shows closed signs by day and plays a wind sound. HighlightLocation clears all highlights, then
 * shows one rollover plus a localized tooltip, placed at the screen projection of that location's
 * mouse-over object. The first Gate highlight also spawns a preview of today's enemies. The
 * tooltip is found by the GameObject name "TextToolTip" on every call.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using DarkTonic.MasterAudio;
using System.Linq;

public class TownManager : MonoBehaviour
{
    #region Declarations

    /// <summary>
    /// Set in Awake by the first TownManager; other scripts reach the town through it.
    /// </summary>
    public static TownManager Instance { get; private set; }

    public GameObject WitchClosed;
    public GameObject DemonologistClosed;
    public GameObject BlacksmithClosed;

    public GameObject ChurchRollover;
    public GameObject WitchRollover;
    public GameObject BlacksmithRollover;
    public GameObject WorkshopRollover;
    public GameObject GateRollover;
    public GameObject DemonologistRollover;

    public GameObject ChurchMouseOver;
    public GameObject WitchMouseOver;
    public GameObject BlacksmithMouseOver;
    public GameObject WorkshopMouseOver;
    public GameObject GateMouseOver;
    public GameObject DemonologistMouseOver;

    public GameObject BattlePreviewGroup;
    public GameObject BattlePreviewGroupSpawnLocation;
    private string EnemyUnitResourceLocation = "Attackers/Day";

    /// <summary>
    /// Set by CreateBattlePreview, so the enemy preview is spawned at most once per manager
    /// instance.
    /// </summary>
    private bool BattlePreviewCreated = false;

    public EventController TheEventController;

    #endregion
    #region Base Methods
    private void Awake()
    {
        // A second TownManager destroys its own GameObject and leaves the first as Instance.
        if (Instance == null) { Instance = this; }
        else if (Instance != this) { Destroy(gameObject); }
    }

    // Start is called before the first frame update
    void Start()
    {
        // TurnOffAllRollovers needs an active GameObject named "TextToolTip" with a TextToolTip
        // component; GameObject.Find returns null for a missing or inactive object, and the
        // GetComponent call then throws.
        TurnOffAllRollovers();
        SetShopClosedStatusBasedOnDay(DataManager.Instance.PlayerData.DayNumber);
        MasterAudio.PlaySound("WindHowling");

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion
    #region Town Specific Methods

    /// <summary>
    /// Signs are only switched on here, never off. On day 2 the witch is open while the blacksmith
    /// and demonologist signs show; from day 4 no sign is activated.
    /// </summary>
    public void SetShopClosedStatusBasedOnDay(int day)
    {
        if (day < 2) WitchClosed.SetActive(true);
        if (day < 3) BlacksmithClosed.SetActive(true);
        if (day < 4) DemonologistClosed.SetActive(true);
    }
    public void TurnOffAllRollovers()
    {
        ChurchRollover.SetActive(false);
        WitchRollover.SetActive(false);
        BlacksmithRollover.SetActive(false);
        WorkshopRollover.SetActive(false);
        GateRollover.SetActive(false);
        DemonologistRollover.SetActive(false);

        GameObject tooltip = GameObject.Find("TextToolTip");
        TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
        tooltipText.background.gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns without change while the help panel or the event panel is open, so the existing
    /// highlight stays. Otherwise it clears all rollovers first, so at most one is lit. Locked
    /// shops use the "Town_Tooltip_Closed" entry, with the same day thresholds as the closed signs.
    /// </summary>
    public void HighlightLocation(GameLocation ThisLocation)
    {
        int currentDay = DataManager.Instance.PlayerData.DayNumber;
        if (GUIController.Instance.HelpPanel.activeSelf || Instance.TheEventController.EventPanel.activeSelf) return;
        TurnOffAllRollovers();
        if (ThisLocation == GameLocation.Gate)
        {
            MasterAudio.PlaySoundAndForget("MouseOverWooden");

            GameObject tooltip = GameObject.Find("TextToolTip");
            TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
            tooltipText.background.gameObject.SetActive(true);
            string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Gate").Value;
            // WorldToScreenPoint gives pixel coordinates, and the implicit Vector3 to Vector2
            // conversion drops the depth component.
            tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(GateMouseOver.transform.position), false);

            // Only the first Gate hover spawns enemies; later hovers just show the tooltip and
            // rollover.
            if (!BattlePreviewCreated)
                CreateBattlePreview();

            GateRollover.SetActive(true);
        }
        if (ThisLocation == GameLocation.Church)
        {
            MasterAudio.PlaySoundAndForget("MouseOverWooden");
            GameObject tooltip = GameObject.Find("TextToolTip");
            TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
            tooltipText.background.gameObject.SetActive(true);
            string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Church").Value;
            tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(ChurchMouseOver.transform.position), false);

            ChurchRollover.SetActive(true);
        }
        if (ThisLocation == GameLocation.Witch)
        {
            MasterAudio.PlaySoundAndForget("MouseOverWooden");
            // On days 0 and 1 the closed text is shown; from day 2 on the shop text is shown.
            if (currentDay < 2)
            {
                GameObject tooltip = GameObject.Find("TextToolTip");
                TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
                tooltipText.background.gameObject.SetActive(true);
                string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Closed").Value;
                tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(WitchMouseOver.transform.position), false);
            }
            else
            {
                GameObject tooltip = GameObject.Find("TextToolTip");
                TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
                tooltipText.background.gameObject.SetActive(true);
                string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_BearShop").Value;
                tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(WitchMouseOver.transform.position), false);
            }
            WitchRollover.SetActive(true);
        }
        if (ThisLocation == GameLocation.BlackSmith)
        {
            MasterAudio.PlaySoundAndForget("MouseOverWooden");
            if (currentDay < 3)
            {
                GameObject tooltip = GameObject.Find("TextToolTip");
                TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
                tooltipText.background.gameObject.SetActive(true);
                string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Closed").Value;
                tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(BlacksmithMouseOver.transform.position), false);
            }
            else
            {
                GameObject tooltip = GameObject.Find("TextToolTip");
                TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
                tooltipText.background.gameObject.SetActive(true);
                string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_BlackSmith").Value;
                tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(BlacksmithMouseOver.transform.position), false);
            }
            BlacksmithRollover.SetActive(true);
        }
        if (ThisLocation == GameLocation.Lab)
        {
            MasterAudio.PlaySoundAndForget("MouseOverWooden");
            GameObject tooltip = GameObject.Find("TextToolTip");
            TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
            tooltipText.background.gameObject.SetActive(true);
            string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_WorkShop").Value;
            tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(WorkshopMouseOver.transform.position), false);

            WorkshopRollover.SetActive(true);
        }
        if (ThisLocation == GameLocation.Demonologist)
        {
            MasterAudio.PlaySoundAndForget("MouseOverWooden");
            if (currentDay < 4)
            {
                GameObject tooltip = GameObject.Find("TextToolTip");
                TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
                tooltipText.background.gameObject.SetActive(true);
                string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Closed").Value;
                tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(DemonologistMouseOver.transform.position), false);
            }
            else
            {
                GameObject tooltip = GameObject.Find("TextToolTip");
                TextToolTip tooltipText = tooltip.GetComponent<TextToolTip>();
                tooltipText.background.gameObject.SetActive(true);
                string message = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Demonologist").Value;
                tooltipText.SetTooltipText(message, Camera.main.WorldToScreenPoint(DemonologistMouseOver.transform.position), false);

            }
            DemonologistRollover.SetActive(true);
        }
    }
    public void DisplayDayEvent(DayEvent dayEvent)
    {
    }
    /// <summary>
    /// For each name in TodaysEncounter, it clones the first monster in AllMonsters whose
    /// UnitAI.ThisMonster.MonsterName equals that name. LINQ First throws InvalidOperationException
    /// if no monster matches. Repeated names each get their own clone.
    /// </summary>
    public void CreateBattlePreview()
    {
        BattlePreviewCreated = true;
        int FormationFileSpot = 0;
        foreach (string thisEnemy in DataManager.Instance.PlayerData.TodaysEncounter)
        {
            GameObject _go = Instantiate(GameManager.Instance.AllMonsters.First(x => x.GetComponent<UnitAI>().ThisMonster.MonsterName == thisEnemy));
            // Disabling the UnitAI component stops its Unity callbacks such as Update, so the
            // clone only stands in place.
            _go.GetComponent<UnitAI>().enabled = false;
            // Clones form a row spaced 0.2 apart from the spawn point, starting at -1 on x: the
            // first is at -1, the second at -0.8 and the sixth at 0.
            _go.transform.position = BattlePreviewGroupSpawnLocation.transform.position + new Vector3(-1f + (0.2f * FormationFileSpot), 0f, 0f);
            FormationFileSpot += 1;
        }
    }
    #endregion
}
