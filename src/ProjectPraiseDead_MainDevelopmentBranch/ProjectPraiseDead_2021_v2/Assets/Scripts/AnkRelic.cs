/*
 * Relic that gives a 15% chance, when a player-controlled unit dies, to cancel the death through
 * the ref flag. It then heals the unit by 1000 and flashes the relic in the GUI. Its rarity has no
 * initializer, so it keeps the enum's default value.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

public class AnkRelic : Relic
{
    public override Rarity RelicRarity { get; }
    public override string RelicName { get; } = "Relic_AnkOfLife";
    public override string RelicDescription { get; } = "Relic_AnkOfLife_Description";
    public override string IconName { get; } = "AnkIcon";
    public override int ItemCost { get; } = 190;
    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_Ank_FlavorText").Value;
    }

    public override void OnDeath(ICombat UnitThatDied, ref bool PreventsDeath)
    {
        //15% chance to come back to life
        if (UnitThatDied.GetIsPlayerControlled() && Random.value < 0.15f)
        {
            PreventsDeath = true;
            //One shot Heal effect
            UnitThatDied.Heal(1000);

            //GUI Alert
            GUIController.Instance.RelicActivated(this);
        }
    }
}
