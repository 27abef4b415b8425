/*
 * Builds a two-choice event where taking in migrants trades 25 food for 50 villagers in
 * PlayerData, and the other choice only shows a localized response.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class DayEvent_Migrantss : DayEvent
{
    public override string EventName { get; } = "Event_Migrants";
    public override string DayEventDescription { get; } = "Event_Migrants_Description";
    private RandomPartGenerator NewParts = new RandomPartGenerator();
    public override void Init()
    {
        // The flag is true when Food is below the 25 that option 0 deducts. With Food 20 it is
        // true; with Food 25 it is false.
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Migrants_Option1").Value, DataManager.Instance.PlayerData.Food < 25));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Migrants_Option2").Value, false));
    }
    public override void EventResult(int IndexSelected)
    {
        if (IndexSelected == 0)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Migrants_Results1").Value;
            DataManager.Instance.PlayerData.NumberOfVillagers += 50;
            // No food check happens here. The only comparison against 25 is the flag computed in
            // Init, using the food held when the options were built.
            DataManager.Instance.PlayerData.Food -= 25;
            GUIController.Instance.RefreshToolbarGUI();
            return;
        }

        if(IndexSelected == 1)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Migrants_Results2").Value;
        }
    }
}
