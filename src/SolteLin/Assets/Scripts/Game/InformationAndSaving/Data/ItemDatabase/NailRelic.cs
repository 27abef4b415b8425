/*
 * Relic that gives each player-controlled combatant 1 spike damage just before combat and signals
 * activation for each one.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
public class NailRelic : Relic
{

    



    public override string RelicName { get; } = "Relic_NailRelic";
    public override string RelicDescription { get; } = "Relic_Nail_Description";
    public override string IconName { get; } = "NailRelic";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 90;






    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_NailRelic_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {

        // Enemies also pass through PreCombat, so this check limits the spike and the activation
        // signal to the player's side.
        if (ThisMonster.GetIsPlayerControlled())
        {

            ThisMonster.AddSpikeDamage(1);

            GUIController.Instance.RelicActivated(this);

        }

    }

}
