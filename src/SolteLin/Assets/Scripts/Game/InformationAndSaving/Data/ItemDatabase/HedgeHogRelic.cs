/*
 * Relic that gives each player-controlled combatant 8 spike damage just before combat and signals
 * activation for each one.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
public class HedgeHogRelic : Relic
{

    public override string RelicName { get; } = "Relic_HedgeHogRelic";
    public override string RelicDescription { get; } = "Relic_HedgeHogRelic_Description";
    public override string IconName { get; } = "Hedgehog";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 180;

    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_HedgeHogRelic_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {

        // PreCombat also runs for enemies, so this check keeps the spikes on the player's units.
        if (ThisMonster.GetIsPlayerControlled())
        {

            // The Nail and PinCushion relics add 1 and 2 through this same call.
            ThisMonster.AddSpikeDamage(8);

            GUIController.Instance.RelicActivated(this);

        }
    }





}
