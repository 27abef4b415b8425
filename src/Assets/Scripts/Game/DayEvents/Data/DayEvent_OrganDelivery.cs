/*
 * Builds an event that grants one Epic organ chosen from five options. EventResult maps the chosen
 * index to a PartLocation. It then asks the RandomPartGenerator held in NewParts to build a part
 * for that location at Epic rarity. The part is added to the inventory list in PlayerData, and a
 * localized response is shown. No resource counts change and no toolbar refresh is made.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class DayEvent_OrganDelivery : DayEvent
{
    public override string EventName { get; } = "Event_OrganDelivery_Name";
    public override string DayEventDescription { get; } = "Event_OrganDelivery_Description";
    /// <summary>
    /// A single generator instance per event object, used by all five branches of EventResult.
    /// </summary>
    private RandomPartGenerator NewParts = new RandomPartGenerator(); 
    /// <summary>
    /// EventResult maps indices 0 to 4 to Heart, Lung, Brain, Liver and Intestine. Option1 through
    /// Option5 must therefore be listed in that order, and each is flagged false.
    /// </summary>
    public override void Init()
    {
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Option1").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Option2").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Option3").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Option4").Value, false));
        DayEventsOptions.Add(new DayEvent.EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Option5").Value, false));
    }
    public override void EventResult(int IndexSelected)
    {
        if (IndexSelected == 0)
        {
            // Rarity and the false argument are the same in all five branches; only the
            // PartLocation differs.
            IItem NewHeart = NewParts.GeneratePartForLocation(Rarity.Epic, PartLocation.Heart, false);
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(NewHeart);
            // Every branch shows the same Response1 entry, whichever organ was added.
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Response1").Value;
        }
        else if (IndexSelected == 1)
        {
            IItem NewLungs = NewParts.GeneratePartForLocation(Rarity.Epic, PartLocation.Lung, false);
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(NewLungs);
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Response1").Value;
        }
        else if (IndexSelected == 2)
        {
            IItem NewBrain = NewParts.GeneratePartForLocation(Rarity.Epic, PartLocation.Brain, false);
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(NewBrain);
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Response1").Value;
        }
        else if (IndexSelected == 3)
        {
            IItem NewLiver = NewParts.GeneratePartForLocation(Rarity.Epic, PartLocation.Liver, false);
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(NewLiver);
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Response1").Value;
        }
        else if (IndexSelected == 4)
        {
            IItem NewIntestine = NewParts.GeneratePartForLocation(Rarity.Epic, PartLocation.Intestine, false);
            DataManager.Instance.PlayerData.PlayerInventoryItems.Add(NewIntestine);
            EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_OrganDelivery_Response1").Value;
        }
        // An index outside 0 to 4 adds nothing and leaves the results text unchanged.
        return;
    }
}
