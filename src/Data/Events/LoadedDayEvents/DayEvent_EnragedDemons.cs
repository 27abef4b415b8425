/*
 * Runs a day event that offers two penalties: demons become forced enraged, or 10 villagers are
 * lost. Init's option order matches EventResult's indexes. Both results call DataManager.Save, so
 * the chosen change is persisted as soon as it is picked.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement;
using UnityEngine.UI;

[System.Serializable]
public class DayEvent_EnragedDemons : DayEvent
{
    public override string EventName => "Event_EnragedDemons";
    public override string DayEventDescription => "Event_EnragedDemons_Description";
    private RandomPartGenerator NewParts = new RandomPartGenerator();

    public override void Init()
    {
        //Mandatory, initialise any event options and description

        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnragedDemons_Option1").Value, false)); //Demons are forced to be enraged
        // The flag is true at 10 villagers or fewer; with 11 villagers it is false, and paying
        // leaves 1.
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnragedDemons_Option2").Value, DataManager.Instance.PlayerData.NumberOfVillagers <= 10)); //Lose 10 villagers

    }

    public override void EventResult(int IndexSelected) //For when a button is pressed
    {
        if (IndexSelected == 0)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnragedDemons_Response1").Value;
            // This choice sets a PlayerData flag instead of spending a resource, and Save stores
            // it right away.
            DataManager.Instance.PlayerData.DemonsForcedEnraged = true;
            DataManager.Instance.Save();
        }
        else if(IndexSelected == 1)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnragedDemons_Response2").Value;
            DataManager.Instance.PlayerData.NumberOfVillagers -= 10;
            DataManager.Instance.PlayerData.StatVillagersDied += 10;

            // Relics receive OnVillagerDeath(10) after the count and the death stat are updated
            // and before Save, so Save runs only after every relic callback has finished.
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnVillagerDeath(10);
            }

            DataManager.Instance.Save();
            GUIController.Instance.RefreshToolbarGUI();
        }
    }
}
