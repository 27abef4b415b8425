/*
 * Trades iron for a random sword. Paying 50 iron gives a 60% chance of a SwordRare; paying 100
 * iron gives 35% SwordLegendary, 35% SwordRare or 30% nothing; the last option declines. Iron is
 * deducted before the roll, so it is spent even when no sword comes out. Swords go straight into
 * PlayerInventoryItems, Response1 serves for any rare sword, and Response3 serves for any empty
 * result.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement;
using UnityEngine.UI;

[System.Serializable]
public class DayEvent_ExpertCraftsmen : DayEvent
{
    public override string EventName => "Event_ExpertCraftsmen";
    public override string DayEventDescription => "Event_ExpertCraftsmen_Description";

    public override void Init()
    {
        //Mandatory, initialise any event options and description

        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Option1").Value, DataManager.Instance.PlayerData.Iron < 50 )); //Sword for 50 iron, either spawn rare (60%) or nothing (40%)
        // The option is flagged below 100 iron, so with 50 to 99 iron only the cheaper purchase is
        // unflagged.
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Option2").Value, DataManager.Instance.PlayerData.Iron < 100)); //Sword for 100 iron, either spawn legendary (35%), rare (35%) or nothing (30%)
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Option3").Value, false)); //Do nothing
    }

    public override void EventResult(int IndexSelected) //For when a button is pressed
    {
        if (IndexSelected == 0)
        {
            DataManager.Instance.PlayerData.Iron -= 50;

            // Random.value lies between 0 and 1, so values below 0.6 give a rare sword, about a
            // 60% chance, and the other 40% give nothing.
            if (Random.value < 0.6f)
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Response1").Value;
                DataManager.Instance.PlayerData.PlayerInventoryItems.Add(new SwordRare());

            }
            else
            {
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Response3").Value;
            }
        }
        else if(IndexSelected == 1)
        {
            DataManager.Instance.PlayerData.Iron -= 100;

            // Two rolls decide the result: a 0.7 chance of any sword, then an even split between
            // legendary and rare, which gives 0.7 × 0.5 = 35% for each sword and 30% for nothing.
            if (Random.value < 0.7f)
            {
                if (Random.value < 0.5f)
                {
                    EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Response2").Value;
                    DataManager.Instance.PlayerData.PlayerInventoryItems.Add(new SwordLegendary());
                }
                else
                {
                    EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Response1").Value;
                    DataManager.Instance.PlayerData.PlayerInventoryItems.Add(new SwordRare());
                }


            }
            else
            {
                // No iron is returned when the roll fails; the 100 was already subtracted above.
                EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Response3").Value;
            }
        }
        else if (IndexSelected == 2)
        {
            // Declining leaves iron and inventory unchanged.
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_ExpertCraftsmen_Response4").Value;

        }
    }
}
