/*
 * Runs a villager sacrifice event with three choices: lose 15 villagers for 20 energy and one
 * spell charge, lose 40 for 35 energy and two charges, or do nothing. Init fills DayEventsOptions
 * in the order that EventResult's indexes rely on. Both paid branches follow the same sequence:
 * show the localized response, change PlayerData, add the deaths to StatVillagersDied, call
 * OnVillagerDeath on every collected relic, then refresh the toolbar.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement;
using UnityEngine.UI;

[System.Serializable]
public class DayEvent_EnergizedAir : DayEvent
{
    public override string EventName => "Event_EnergizedAir";
    public override string DayEventDescription => "Event_EnergizedAir_Description";

    private RandomPartGenerator NewParts = new RandomPartGenerator();
    public override void Init()
    {
        //Mandatory, initialise any event options and description

        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnergizedAir_Option1").Value, DataManager.Instance.PlayerData.NumberOfVillagers <= 15)); //Kill 15 villagers for 20 energy and a spell charge
        // The same rule applies to the larger cost: the option is flagged at 40 villagers or fewer
        // and unflagged from 41 up.
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnergizedAir_Option2").Value, DataManager.Instance.PlayerData.NumberOfVillagers <= 40)); //Kill 40 villagers for 35 energy and two spell charges
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnergizedAir_Option3").Value, false)); //do nothing
    }

    public override void EventResult(int IndexSelected) //For when a button is pressed
    {
        if (IndexSelected == 0)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnergizedAir_Response1").Value;
            DataManager.Instance.PlayerData.NumberOfVillagers -= 15;
            DataManager.Instance.PlayerData.Energy += 20;
            DataManager.Instance.PlayerData.SpellCharges++;
            DataManager.Instance.PlayerData.StatVillagersDied += 15;
            // Relics are notified after NumberOfVillagers has been lowered, so each relic and the
            // log line see the new count; for example, 50 villagers drops to 35 before any
            // OnVillagerDeath(15) runs.
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnVillagerDeath(15);
                Debug.Log("Relic: " + relic.GetRelicName() + " Villager change: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());
            }
            // The refresh comes last, so the toolbar shows energy, villagers and charges only
            // after every relic callback has finished.
            GUIController.Instance.RefreshToolbarGUI();
        }
        else if (IndexSelected == 1)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnergizedAir_Response2").Value;
            // This branch mirrors index 0 with larger amounts: 40 villagers are lost for 35 energy
            // and 2 spell charges.
            DataManager.Instance.PlayerData.NumberOfVillagers -= 40;
            DataManager.Instance.PlayerData.Energy += 35;
            DataManager.Instance.PlayerData.SpellCharges += 2;
            DataManager.Instance.PlayerData.StatVillagersDied += 40;
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnVillagerDeath(40);
                Debug.Log("Relic: " + relic.GetRelicName() + " Villager change: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());
            }
            GUIController.Instance.RefreshToolbarGUI();
        }
        else if (IndexSelected == 2)
        {
            // Declining changes no player data, so this branch has no toolbar refresh.
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_EnergizedAir_Response3").Value;
        }
    }
}
