/*
 * Builds a two-choice event in which both choices cost villagers. The first loses 10. The second
 * loses 25 but grants 15 energy, records the deaths in StatVillagersDied and notifies each
 * collected relic. Both paths write a localized response to EventController's text field and
 * refresh the toolbar.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class DayEvent_Mutiny : DayEvent
{
    public override string EventName { get; } = "Event_Mutiny";
    public override string DayEventDescription { get; } = "Event_Mutiny_Description";
    public override void Init()
    {
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Mutiny_Option1").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Mutiny_Option2").Value, false));
    }
    public override void EventResult(int IndexSelected)
    {
        if (IndexSelected == 0)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Mutiny_Response1").Value;
            // On this path only the villager count changes. StatVillagersDied and the relic hooks
            // are not touched.
            DataManager.Instance.PlayerData.NumberOfVillagers -= 10;
            GUIController.Instance.RefreshToolbarGUI(); 
            return;
        }

        if (IndexSelected == 1)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Mutiny_Response2").Value;
            DataManager.Instance.PlayerData.NumberOfVillagers -= 25;
            DataManager.Instance.PlayerData.Energy += 15;
            GUIController.Instance.RefreshToolbarGUI();
            DataManager.Instance.PlayerData.StatVillagersDied += 25;
            // Each relic receives the same 25 that was taken from NumberOfVillagers. The count has
            // already been lowered, so the log shows the value after the deduction.
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnVillagerDeath(25);
                Debug.Log("Relic: " + relic.GetRelicName() + " Villager change: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());
            }
            return;
        }
    }
}
