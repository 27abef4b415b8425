/*
 * Builds a shop event with three purchases and a leave option. Init sets each purchase's flag by
 * comparing the player's gold with its price. EventResult deducts that price, adds a new Crossbow,
 * Dagger or MetalArmor to the inventory, shows the matching localized response and refreshes the
 * toolbar.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class DayEvent_Tradesmen : DayEvent
{
    public override string EventName { get; } = "Event_Tradesmen";
    public override string DayEventDescription { get; } = "Event_Tradesmen_Description";
    private RandomPartGenerator NewParts = new RandomPartGenerator();
    public override void Init()
    {
        // Each flag compares Gold with the price its branch later subtracts: 55, 25 and 100. With
        // 60 gold, only the third flag is true. The leave option always gets false.
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Option1").Value, DataManager.Instance.PlayerData.Gold < 55));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Option2").Value, DataManager.Instance.PlayerData.Gold < 25));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Option3").Value, DataManager.Instance.PlayerData.Gold < 100));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Option4").Value, false));
    }
    public override void EventResult(int IndexSelected)
    {
        if (IndexSelected == 0)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Response1").Value;
            // Gold is subtracted without a fresh check; the comparison happens only in Init, when
            // the options were built.
            DataManager.Instance.PlayerData.Gold -= 55;
            // Each purchase adds a newly constructed item instance to the inventory list.
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(new Crossbow());
            GUIController.Instance.RefreshToolbarGUI();
            return;
        }

        if (IndexSelected == 1)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Response2").Value;
            DataManager.Instance.PlayerData.Gold -= 25;
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(new Dagger());
            GUIController.Instance.RefreshToolbarGUI();
            return;
        }

        if (IndexSelected == 2)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Response3").Value;
            DataManager.Instance.PlayerData.Gold -= 100;
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(new MetalArmor());
            GUIController.Instance.RefreshToolbarGUI();
            return;
        }

        if(IndexSelected == 3)
        {
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_Tradesmen_Response4").Value;
            // Leaving changes no values, yet the toolbar is still refreshed, unlike the no-cost
            // choices in the other events.
            GUIController.Instance.RefreshToolbarGUI();
        }
    }
}
