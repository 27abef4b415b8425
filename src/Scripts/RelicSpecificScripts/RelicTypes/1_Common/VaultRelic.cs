/*
 * Uncommon relic that gives player-controlled units extra max HP at the start of combat, scaled by
 * the gold held. Its flavor text comes from the localization table.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class VaultRelic : Relic
{
    public override string RelicName { get; } = "Relic_Vault";
    public override string RelicDescription { get; } = "Relic_Vault_Description";
    public override Rarity RelicRarity { get; } = Rarity.Uncommon;
    public override string IconName { get; } = "Vault";
    public override int ItemCost { get; } = 90;
    
    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
            .GetEntry("Relic_Vault_FlavorText").Value;
    }
    
    public override void PreCombat(ICombat ThisMonster)
    {
        if (ThisMonster.GetIsPlayerControlled() == true)
        {
            GUIController.Instance.RelicActivated(this);
            // Integer division: 250 gold gives 4 extra max HP, and under 60 gold gives none.
            ThisMonster.AddMaxHP(DataManager.Instance.PlayerData.Gold/60);
        }
    }
}
