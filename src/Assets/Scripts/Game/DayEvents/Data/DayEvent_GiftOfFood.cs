/*
 * Builds a day event with three choices whose outcomes are partly random. Init appends three
 * localized option labels to the inherited DayEventsOptions list, and EventResult later receives
 * the chosen position in that list. Each branch writes a localized response into EventController's
 * results text and may change food, barricades and villager counts in DataManager's PlayerData. A
 * toolbar refresh then shows the new values.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class DayEvent_GiftOfFood : DayEvent
{
    public override string EventName { get; } = "Event_AGiftOfFood_Name";
    public override string DayEventDescription { get; } = "Event_AGiftOfFood_Description";
    /// <summary>
    /// The order of the Add calls fixes the index EventResult receives: the first label is index 0.
    /// All three options get false, while other events compute that flag from a resource check.
    /// </summary>
    public override void Init()
    {
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Option1").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Option2").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Option3").Value, false));
    }
    public override void EventResult(int IndexSelected)
    {
        if (IndexSelected == 0)
        {
            // Random.value lies in [0, 1], so this succeeds about nine times in ten. A roll of
            // 0.95 takes the else branch and gives no food.
            if (Random.value < 0.9)
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Response1").Value;
                DataManager.Instance.PlayerData.Food += 25;
            }
            else
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Response2").Value;
            }
            GUIController.Instance.RefreshToolbarGUI();
            return;
        }

        if (IndexSelected == 1)
        {
            if (Random.value < 0.7)
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Response3").Value;
                DataManager.Instance.PlayerData.Food += 50;
                DataManager.Instance.PlayerData.Barricades += 1;
            }
            else
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Response4").Value;
                // Villagers drop by 20 and the death statistic rises by the same 20. Each
                // collected relic is then told of the 20 deaths, and the log shows the count after
                // the deduction and after that relic's hook.
                DataManager.Instance.PlayerData.NumberOfVillagers -= 20;
                DataManager.Instance.PlayerData.StatVillagersDied += 20;
                foreach(Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                {
                    relic.OnVillagerDeath(20);
                    Debug.Log("Relic: " + relic.GetRelicName() + " Villager change: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());
                }
            }
            GUIController.Instance.RefreshToolbarGUI();
            return;
        }

        // This option changes no resource, so no toolbar refresh follows. An index above 2 matches
        // no branch and does nothing.
        if(IndexSelected == 2)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_AGiftOfFood_Response5").Value;
        }
    }
}
