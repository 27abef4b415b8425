/*
 * Runs a two-choice day event: pay 100 energy for an EmpoweredRelic, or decline. Init must run
 * first to fill DayEventsOptions, and EventResult relies on that order, with index 0 as the
 * purchase and index 1 as declining. Each outcome puts its text, from the PraiseDead_Localization
 * table, on the event results panel.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement;
using UnityEngine.UI;

[System.Serializable]
public class DayEvent_EmpoweredZombies : DayEvent
{
    public override string EventName => "Event_EmpoweredZombies";
    public override string DayEventDescription => "Event_EmpoweredZombies_Description";

    private RandomPartGenerator NewParts = new RandomPartGenerator();

    public override void Init()
    {
        //Mandatory, initialise any event options and description

        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EmpoweredZombies_Option1").Value, DataManager.Instance.PlayerData.Energy < 100)); //Deduct 100 energy and get "Empowered" relic
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EmpoweredZombies_Option2").Value, false)); //do nothing
    }

    public override void EventResult(int IndexSelected) //For when a button is pressed
    {
        if (IndexSelected == 0)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EmpoweredZombies_Response1").Value;
            DataManager.Instance.PlayerData.Energy -= 100;
            // The relic goes into the collection before AddAllRelicsToRelicZone runs, so that call
            // already finds the new relic.
            DataManager.Instance.AddRelicToCollection(new EmpoweredRelic());
            GameManager.Instance.AddAllRelicsToRelicZone();
        }
        else if (IndexSelected == 1)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EmpoweredZombies_Response2").Value;
        }
    }
}
