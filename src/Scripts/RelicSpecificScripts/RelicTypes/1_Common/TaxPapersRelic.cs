/*
 * Relic that, at each new day, adds gold equal to half the villager count, rounded down by integer
 * division: 7 villagers give 3 gold, and 1 villager gives none.
 */
using System;

[Serializable]
public class TaxPapersRelic : Relic
{
    public override string RelicName { get; } = "Relic_TaxPappers";
    public override string RelicDescription { get; } = "Relic_TaxPappers_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "TaxPapersIcon";
    public override int ItemCost { get; } = 275;
    
    public override void OnNewDay()
    {
        DataManager.Instance.UpdatePlayerGold(DataManager.Instance.GetCurrentGold() + (DataManager.Instance.PlayerData.NumberOfVillagers / 2));
        GUIController.Instance.RelicActivated(this);
    }
}
