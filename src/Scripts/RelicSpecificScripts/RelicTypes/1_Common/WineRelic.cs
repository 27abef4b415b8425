/*
 * Relic that grows the villager count by 10 percent each new day, truncated toward zero: 25
 * becomes 27, while any count below 10 stays the same.
 */
using UnityEngine;

public class WineRelic : Relic
{
    public override string RelicName { get; } = "Relic_Wine";
    public override string RelicDescription { get; } = "Relic_Wine_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "WineRelicIcon";
    public override int ItemCost { get; } = 120;
    
    public override void OnNewDay()
    {
        DataManager.Instance.PlayerData.NumberOfVillagers = (int)(DataManager.Instance.PlayerData.NumberOfVillagers * 1.1);
        GUIController.Instance.RelicActivated(this);
    }
}
