/*
 * Persistent heads-up display singleton that copies player resource values from DataManager into
 * the toolbar texts, plays feedback animations such as warning flashes and relic punches, and
 * shows the timed new-day summary popup. Other scripts reach it through Instance and push numbers
 * in through the Update*GUI methods or through RefreshToolbarGUI, which reads every value from
 * PlayerData at once. The end-phase button label is localized in Start and rewritten whenever the
 * selected locale changes, with the string chosen by the current game location. Button handlers
 * save through DataManager before handing scene changes or phase ends to GameManager.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using MEC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class GUIController : MonoBehaviour
{
    public TextMeshProUGUI GoldText;
    public TextMeshProUGUI ZombiesAvailableText;
    public TextMeshProUGUI DayText;
    public TextMeshProUGUI FoodText;
    public TextMeshProUGUI VillagersText;
    public TextMeshProUGUI IronText;
    public TextMeshProUGUI BarricadeText;
    public TextMeshProUGUI EnergyText;

    // TextBonus
    public TextMeshProUGUI IronBonusText;
    public TextMeshProUGUI VillagerBonusText;
    public TextMeshProUGUI FoodBonusText;
    public TextMeshProUGUI BarricadeBonusText;
    public TextMeshProUGUI EnergyBonusText;

    // ToolBar Tooltip GO
    public GameObject ToolTipObject;

    // Day Popup
    public GameObject DayPopup;
    public TextMeshProUGUI DayNumberText;
    public TextMeshProUGUI VillagerNumberText;
    public TextMeshProUGUI GoldNumberText;
    public TextMeshProUGUI FoodNumberText;
    public TextMeshProUGUI BarricadeNumberText;
    public GameObject RelicHolder;
    public GameObject RelicPrefab;
    public GameObject EndTurnButton;
    public GameObject ReturnToTownButton;
    public GameObject ToolBarTextPop;
    public GameObject WinScreen;

    public GameObject LoseScreen;
    public TextMeshProUGUI LoseScreenText;

    public GameObject HelpButton;
    public GameObject HelpPanel;

    public GameObject GatePreview;

    public TextMeshProUGUI EnrageText;

    

    /// <summary>
    /// Captured from ZombiesAvailableText in Start and used as the color that every flash and the
    /// zombie counter return to, so it is unset until Start has run.
    /// </summary>
    private Color BaseTextColor;
    /// <summary>
    /// Warning tint used by FlashText and by the zombie counter when it reaches its cap.
    /// </summary>
    public Color ErrorColor;

    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves in Awake, so every caller
    /// shares the one object that survives scene loads.
    /// </summary>
    public static GUIController Instance { get; private set; }

    void Awake()
    {
        // If no instance yet, set it
        if (Instance == null)
        {
            Instance = this;
            // Keeps this object across scene loads, so its buttons and texts serve every game
            // location.
            DontDestroyOnLoad(gameObject);
        }
        // If an instance exists and it's not this one, destroy this one
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update!
    void Start()
    {
        // The popup starts hidden; _FlashDayPopup turns it on only for its timed display.
        DayPopup.SetActive(false);
        BaseTextColor = ZombiesAvailableText.color;
        // Start always shows the town-phase label; OnLocaleChanged picks the label for other
        // locations later.
        EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndTownPhase").Value;
    }


    /// <summary>
    /// Paired with OnDisable so the locale handler is attached only while this component is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        // Subscribe to the event so we get notified when user picks a new language
        LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
    }

    private void OnDisable()
    {
        // Unsubscribe to avoid leaks
        LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
    }


    /// <summary>
    /// Rewrites the end-phase button label in the new language for Town, WorkScene or BattleArea;
    /// in any other location the label is left untouched.
    /// </summary>
    void OnLocaleChanged(UnityEngine.Localization.Locale newLocale)
    {
        Debug.Log("Locale changed to: " + newLocale.Identifier.Code);

        // Now re-initialize your UI or call a method to refresh text
        if (DataManager.Instance.PlayerData._GameLocation == GameLocation.Town)
        {
            EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndTownPhase").Value;
        }

        if (DataManager.Instance.PlayerData._GameLocation == GameLocation.WorkScene)
        {
            EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndWorkPhase").Value;
        }

        if (DataManager.Instance.PlayerData._GameLocation == GameLocation.BattleArea)
        {
            EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndCombatPhase").Value;
        }
    }



    public void BackToTownButton()
    {
        // The save runs before the transition, so the current location's progress is written
        // before the scene changes.
        DataManager.Instance.Save();
        GameManager.Instance.TransitionToGameLocation(GameLocation.Town);
    }

    public void EndPhaseButton()
    {
        // Clicks are ignored while an event panel is open; the null check lets this button work in
        // scenes that have no EventController.
        if (EventController.Instance != null && EventController.Instance.EventPanel.activeSelf == true)
        {
            return;
        }

        Debug.Log("End Phase!");
        MasterAudio.PlaySoundAndForget("NextPhase");
        // The save runs before GameManager ends the phase, so the stored data matches the state at
        // the moment of the click.
        DataManager.Instance.Save();
        GameManager.Instance.EndCurrentPhase();
    }

    public void OpenHelpPanel()
    {
        HelpPanel.SetActive(true);
        // Hides the text tooltip's background while help is open; GameObject.Find only locates an
        // active object named TextToolTip.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
        HelpButton.SetActive(false);
    }

    public void CloseHelpPanel()
    {
        HelpPanel.SetActive(false);
        HelpButton.SetActive(true);
    }

    public void ContinueButtonEndWinCon()
    {
        GameManager.Instance.TransitionToGameLocation(GameLocation.MainMenu);
    }

    /// <summary>
    /// Finds every relic icon under RelicHolder whose RelicReward holds the given relic and gives
    /// it a short punch-scale bounce.
    /// </summary>
    public void RelicActivated(Relic ThisRelic)
    {

        foreach(Transform c in RelicHolder.GetComponentsInChildren<Transform>())
        {
            // GetComponentsInChildren also returns RelicHolder's own transform and all deeper
            // descendants, so the holder is skipped and each other descendant is expected to carry
            // a RelicReward.
            if (c.gameObject != RelicHolder && c.gameObject.GetComponent<RelicReward>().Relic == ThisRelic)
            {
                // Finishing any running tween first keeps a second activation from stacking on an
                // unfinished punch.
                c.DOComplete();
                c.DOPunchScale(new Vector3(1.1f, 1.1f, 1.1f), 0.2f, 10, 1f);  // Custom intensity and duration
            }
        }
    }

    /// <summary>
    /// Scales the text up to 3 and tints it toward ErrorColor, with each tween running twice; the
    /// scale pass ends after 0.5 seconds and the color pass after 1 second, and both completion
    /// callbacks set the color back to BaseTextColor.
    /// </summary>
    public void FlashText(TextMeshProUGUI textToFlash)
    {
        // Completes any tween still targeting this text and fires its callback, so a running color
        // flash resets to BaseTextColor before the new one starts.
        textToFlash.DOComplete(true);
        textToFlash.transform.DOScale(3f, 0.25f)
            .SetLoops(2, LoopType.Restart)  // Runs twice
            .OnComplete(() =>
            {
                textToFlash.color = BaseTextColor;
                // With Restart loops the scale tween ends at 3, so this reset returns the text to
                // normal size.
                textToFlash.transform.localScale = new Vector3(1, 1, 1);
            });

        textToFlash.DOColor(ErrorColor, 0.5f)
            .SetLoops(2, LoopType.Restart)  // Runs twice
            .OnComplete(() =>
            {
                textToFlash.color = BaseTextColor;
            });
        // Does the animation on the text
    }

    /// <summary>
    /// Shows the count over the cap from DataManager, e.g. 4 of 6 reads "4/6" in the base color and
    /// 6 of 6 reads "6/6" in ErrorColor; only an exact match with the cap triggers the tint.
    /// </summary>
    public void UpdateZombiesAvailableGUI(int Number)
    {
        // Resetting first means a count that drops below the cap loses the warning tint.
        ZombiesAvailableText.color = BaseTextColor;
        ZombiesAvailableText.text = Number.ToString() + "/" + DataManager.Instance.GetTotalZombiesPlayerCanControl().ToString();
        if (Number == DataManager.Instance.GetTotalZombiesPlayerCanControl())
        {
            ZombiesAvailableText.color = ErrorColor;
        }
        
    }

    public void UpdateGoldGUI(int CurrentAmount)
    {
        GoldText.text = CurrentAmount.ToString();
    }

    public void UpdateDayGUI(int CurrentAmount)
    {
        DayText.text = CurrentAmount.ToString();
    }

    public void UpdateFoodGUI(int CurrentAmount)
    {
        FoodText.text = CurrentAmount.ToString();
    }

    public void UpdateVillagerGUI(int CurrentAmount)
    {
        VillagersText.text = CurrentAmount.ToString();
    }

    public void UpdateIronGUI(int CurrentAmount)
    {
        IronText.text = CurrentAmount.ToString();
    }

    public void UpdateBarricadeGUI(int CurrentAmount)
    {
        BarricadeText.text = CurrentAmount.ToString();
    }

    public void UpdateEnergyGUI(int CurrentAmount)
    {
        EnergyText.text = CurrentAmount.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Reads every toolbar value from PlayerData and pushes it through the matching update method;
    /// the zombie figure is the number of entries in AllAnimatedMosters.
    /// </summary>
    public void RefreshToolbarGUI()
    {
        Instance.UpdateGoldGUI(DataManager.Instance.PlayerData.Gold);
        Instance.UpdateZombiesAvailableGUI(DataManager.Instance.PlayerData.AllAnimatedMosters.Count());
        Instance.UpdateDayGUI(DataManager.Instance.PlayerData.DayNumber);
        Instance.UpdateVillagerGUI(DataManager.Instance.PlayerData.NumberOfVillagers);
        Instance.UpdateEnergyGUI(DataManager.Instance.PlayerData.Energy);
        Instance.UpdateBarricadeGUI(DataManager.Instance.PlayerData.Barricades);
        Instance.UpdateIronGUI(DataManager.Instance.PlayerData.Iron);
        Instance.UpdateFoodGUI(DataManager.Instance.PlayerData.Food);
    }

    /// <summary>
    /// MEC coroutine, run through Timing, that fills in the new-day summary, fades it in over 0.5
    /// seconds, holds until 2 seconds have passed, fades out over 0.5 seconds and then deactivates
    /// the popup.
    /// </summary>
    public IEnumerator<float> _FlashDayPopup()
    {
        DayPopup.SetActive(true);

        // The localized day entry is used as a format string, with the day number as its argument.
        DayNumberText.text = string.Format(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("NewDayPopup_Day").Value, DataManager.Instance.PlayerData.DayNumber);
        VillagerNumberText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("NewDayPopup_Villager").Value + " " + DataManager.Instance.PlayerData.VillagersKilledInLastBattle.ToString();
        BarricadeNumberText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("NewDayPopup_Barriade").Value + " " + DataManager.Instance.PlayerData.BarricadesDestroyedInLastBattle.ToString();
        // With a TaxPapersRelic collected, the shown gold gain is villagers times 1.5 as a float,
        // e.g. 7 villagers read "+10.5"; without the relic the same 7 villagers read "+7".
        if (DataManager.Instance.PlayerData.CollectedRelics.Any(x => x is TaxPapersRelic))
        {
            GoldNumberText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("NewDayPopup_Gold").Value + " +" + (DataManager.Instance.PlayerData.NumberOfVillagers * 1.5f).ToString();    
        }
        else
        {
            GoldNumberText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("NewDayPopup_Gold").Value + " +" + DataManager.Instance.PlayerData.NumberOfVillagers.ToString();
        }
        
        // Integer division rounds the shown food cost down, e.g. 7 villagers read "-3".
        FoodNumberText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("NewDayPopup_Food").Value + " -" + (DataManager.Instance.PlayerData.NumberOfVillagers / 2).ToString();

        // Alpha is set to zero before the fade so the popup fades in from invisible.
        DayPopup.GetComponent<CanvasGroup>().alpha = 0;
        DayPopup.GetComponent<CanvasGroup>().DOFade(1, 0.5f);

        yield return Timing.WaitForSeconds(2f);

        DayPopup.GetComponent<CanvasGroup>().DOFade(0, 0.5f);

        yield return Timing.WaitForSeconds(0.5f);
        // Deactivated only after the 0.5 second wait, so the fade-out can finish first.
        DayPopup.SetActive(false);
    }

    /// <summary>
    /// Toggles the enraged flag unless IgnoreDefaultBehavior is true, then sets the button label
    /// and the gate preview tint to match the current flags.
    /// </summary>
    public void EnrageOrCalmDemons(bool IgnoreDefaultBehavior)
    {
        if (IgnoreDefaultBehavior == false)
        {
            DataManager.Instance.PlayerData.DemonsAreEnraged = !DataManager.Instance.PlayerData.DemonsAreEnraged;
        }

        // Calm and not forced: the label offers Town_Enrage and the gate is white. Enraged: the
        // label offers Town_Calm and the gate turns red. Not enraged but forced enraged matches
        // neither branch, so the label and tint keep their previous values.
        if (DataManager.Instance.PlayerData.DemonsAreEnraged == false && DataManager.Instance.PlayerData.DemonsForcedEnraged == false)
        {
            EnrageText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Enrage").Value;
            GatePreview.GetComponent<Image>().color = Color.white;
        }
        else if (DataManager.Instance.PlayerData.DemonsAreEnraged == true)
        {
            EnrageText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Calm").Value;
            GatePreview.GetComponent<Image>().color = Color.red;
        }
    }
}
