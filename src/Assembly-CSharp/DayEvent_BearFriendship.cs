/*
 * Defines a one-option day event whose choice grants the player a random relic they have not yet
 * collected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class DayEvent_BearFriendship : DayEvent
{
    public override string EventName { get; } = "Event_BearFriendship";
    public override string DayEventDescription { get; } = "Event_BearFriendship_Description";
    public override void Init()
    {
        DayEventsOptions.Add(new EventOption(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_BearFriendship_Option1").Value, false));
    }

    public override void EventResult(int IndexSelected)
    {
        // Only index 0 has an effect; any other index does nothing.
        switch (IndexSelected)
        {
            case 0:
                {
                    EventController.Instance.EventResultsPannelResultsOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Event_BearFriendship_Response1").Value;
                    // Relics already collected are excluded using RelicEqualityComparer, and then
                    // Epic and EventOnly relics are dropped from what remains.
                    List<Relic> PossibleRelic = GameManager.Instance.AllRelics.Except(DataManager.Instance.PlayerData.CollectedRelics, new RelicEqualityComparer()).ToList();
                    PossibleRelic = PossibleRelic.Where(x => (x.RelicRarity != Rarity.Epic && x.RelicRarity != Rarity.EventOnly)).ToList();
                    // If nothing is left, no relic is given, but the relic zone is still refreshed
                    // and the game is still saved.
                    if (PossibleRelic.Count != 0)
                        DataManager.Instance.AddRelicToCollection(PossibleRelic[Random.Range(0, PossibleRelic.Count)]);
                    GameManager.Instance.AddAllRelicsToRelicZone();
                    DataManager.Instance.Save();
                    break;
                }
        }
    }
}
