/*
 * Relic that gives each player-controlled combatant 2 spike damage just before combat and signals
 * activation for each one.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
public class PinCushionRelic : Relic
{

    public override string RelicName { get; } = "Relic_PinCushionRelic";
    public override string RelicDescription { get; } = "Relic_PinCushionRelic_Description";
    public override string IconName { get; } = "PinCushionRelic";
    public override Rarity RelicRarity { get; } = Rarity.Uncommon;
    public override int ItemCost { get; } = 180;

    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_PinCushionRelic_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {

        // Enemies also receive PreCombat, so this check limits the spikes and the activation
        // signal to player units.
        if (ThisMonster.GetIsPlayerControlled())
        {

            ThisMonster.AddSpikeDamage(2);

            GUIController.Instance.RelicActivated(this);

        }
    }





}
