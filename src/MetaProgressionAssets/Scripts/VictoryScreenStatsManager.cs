/*
 * Fills a victory screen's labels with localized captions followed by run statistics from
 * DataManager.Instance.PlayerData. It then turns the run into souls, adds them to
 * MetaProgressionManager.Instance.PlayerProgress and saves. Start calls SetupAllStats once, and
 * each further call credits the souls again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;


public class VictoryScreenStatsManager : MonoBehaviour
{
    /// <summary>
    /// Each label is assigned in the scene and must be set, since SetupAllStats writes to all nine
    /// without checks.
    /// </summary>
    public TextMeshProUGUI VillagersLostText;
    public TextMeshProUGUI GoldEarnedText;
    public TextMeshProUGUI DemonsKilledText;
    public TextMeshProUGUI BarricadesLostText;
    public TextMeshProUGUI RunDurationText;
    public TextMeshProUGUI TotalEventsText;
    public TextMeshProUGUI RelicsCollectedText;
    public TextMeshProUGUI RitualLevelText;
    public TextMeshProUGUI SoulsGainedTExt;

    void Start()
    {
        SetupAllStats();
    }

    void Update()
    {
        
    }

    public void SetupAllStats()
    {

        // Each line looks up a key in the PraiseDead_Localization table and appends a space and
        // the raw value. A missing table or key makes the chained call fail, which leaves the
        // later labels and the souls credit undone.
        VillagersLostText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_VillagersLost").Value + " " + DataManager.Instance.PlayerData.StatVillagersDied;
        GoldEarnedText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_GoldEarned").Value + " " + DataManager.Instance.PlayerData.StatGoldEarned;
        DemonsKilledText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_DemonsKilled").Value + " " + DataManager.Instance.PlayerData.StatDemonsKilled;
        BarricadesLostText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_BarricadesDestroyed").Value + " " + DataManager.Instance.PlayerData.StatBarricadesDestroyed;
        RunDurationText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_RunDuration").Value + " " + FormatTime(DataManager.Instance.PlayerData.StatElapsedTime);
        TotalEventsText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_TotalEvents").Value + " " + DataManager.Instance.PlayerData.CompletedEvents.Count;
        RelicsCollectedText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_RelicsCollected").Value + " " + DataManager.Instance.PlayerData.CollectedRelics.Count;
        RitualLevelText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_RitualLevel").Value + " " + DataManager.Instance.PlayerData.RitualLevel;

        // Souls are the demon kills scaled by 1 plus half the ritual level, plus a tenth of
        // villagers lost and a fiftieth of gold earned. For example, ritual level 2, 10 demons, 30
        // villagers and 100 gold give 2 × 10 + 3 + 2 = 25.
        float SoulsGained = ((1 + (DataManager.Instance.PlayerData.RitualLevel * 0.5f)) * DataManager.Instance.PlayerData.StatDemonsKilled) + (DataManager.Instance.PlayerData.StatVillagersDied / 10) + (DataManager.Instance.PlayerData.StatGoldEarned / 50);

        // A won run doubles the total, so the example above becomes 50.
        if (DataManager.Instance.PlayerData.Won) {SoulsGained = SoulsGained * 2;}
        SoulsGainedTExt.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SoulsCollected").Value + " " + SoulsGained;

        // The credited amount is cast to int, which drops any fraction, while the label above
        // shows the unrounded float.
        MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable +=  (int)SoulsGained;
        
        // Saving right after the credit persists the new soul total.
        MetaProgressionManager.Instance.SaveSettings();

    }
    /// <summary>
    /// Splits seconds into whole hours, leftover minutes and leftover seconds, each padded to at
    /// least two digits, and drops fractions. For example, 3725 gives 01:02:05.
    /// </summary>
    string FormatTime(float timeInSeconds)
    {
        int hours = Mathf.FloorToInt(timeInSeconds / 3600);
        int minutes = Mathf.FloorToInt((timeInSeconds % 3600) / 60);
        int seconds = Mathf.FloorToInt(timeInSeconds % 60);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }
}
