/*
 * Runs a ghost encounter with three approaches, each settled by a random roll. A free chat turns
 * hostile half the time and costs 10 villagers. Sending villagers goes peacefully 70% of the time
 * and otherwise costs 30 villagers. Sending an animated monster goes peacefully 90% of the time
 * and otherwise loses the first monster. Villager losses follow the same pattern: lower the count,
 * add to StatVillagersDied and call OnVillagerDeath on every collected relic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement;
using UnityEngine.UI;

[System.Serializable]
public class DayEvent_Ghosts : DayEvent
{
    public override string EventName => "Event_Ghosts";
    public override string DayEventDescription => "Event_Ghosts_Description";
    public override void Init()
    {
        //Mandatory, initialise any event options and description

        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Option1").Value, false)); //have a chat (50% aggresive choice)
        // The option is flagged below 30 villagers, which is the most this option can take.
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Option2").Value, DataManager.Instance.PlayerData.NumberOfVillagers < 30)); //send villagers to talk to them 30 villager cost (70% peaceful choice)
        // The flag is true when the monster list is empty, and the failure branch below reads
        // element [0], which needs at least one monster.
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Option3").Value, DataManager.Instance.PlayerData.AllAnimatedMosters.Count == 0)); //send a moster to talk to them (90% peaceful chioce)
    }

    public override void EventResult(int IndexSelected) //For when a button is pressed
    {
        // RepeatThisEvent is cleared on every call so an earlier result cannot carry over; only
        // the hostile chat outcome sets it back to true.
        RepeatThisEvent = false;

        if (IndexSelected == 0)
        {
            if(Random.value < 0.5f) //50% chance
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Response1").Value;
            }
            else
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Response2").Value;

                DataManager.Instance.PlayerData.NumberOfVillagers -= 10;
                DataManager.Instance.PlayerData.StatVillagersDied += 10;

                foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                {
                    relic.OnVillagerDeath(10);
                }

                GUIController.Instance.RefreshToolbarGUI();

                RepeatThisEvent = true;
            }
        }
        else if(IndexSelected == 1)
        {
            // Values below 0.7 end peacefully at no cost; the rest cost 30 villagers.
            if(Random.value < 0.7f) //70% chance
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Response3").Value;
            }
            else
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Response4").Value;
                DataManager.Instance.PlayerData.NumberOfVillagers -= 30;
                DataManager.Instance.PlayerData.StatVillagersDied += 30;

                foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                {
                    relic.OnVillagerDeath(30);
                }
            }
            // The refresh runs after both roll outcomes, including the peaceful one, where nothing
            // changed.
            GUIController.Instance.RefreshToolbarGUI();
        }
        else if(IndexSelected == 2)
        {
            if (Random.value < 0.9f) //90% chance
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Response5").Value;
            }
            else
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Ghosts_Response6").Value;
                // This removes whichever monster is first in AllAnimatedMosters.
                DataManager.Instance.PlayerData.AllAnimatedMosters.Remove(DataManager.Instance.PlayerData.AllAnimatedMosters[0]);
            }
            GUIController.Instance.RefreshToolbarGUI();
        }
    }
}
