/*
 * Relic that, before combat, adds a flat 10 max HP to each player-controlled unit and flashes the
 * relic. The bonus does not scale with anything. Its rarity is left at the enum default.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class CrystalHeartRelic : Relic
{
    public override Rarity RelicRarity { get; }
    public override string RelicName { get; } = "Relic_CrystalHeart";
    public override string RelicDescription { get; } = "Relic_CrystalHeart_Description";
    public override string IconName { get; } = "CrystalHeart";
    public override int ItemCost { get; } = 170;

    public override void PreCombat(ICombat ThisMonster)
    {
        if (ThisMonster.GetIsPlayerControlled())
        {
            ThisMonster.AddMaxHP(10);

            //GUI Alert
            GUIController.Instance.RelicActivated(this);
        }
    }

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_CrystalHeart_FlavorText").Value;
    }
}
