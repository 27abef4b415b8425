/*
 * Relic that, whenever a player-controlled unit dies, grants 1 to 5 energy, shows an energy popup
 * and reports the activation. Its flavor text is read from the localization table.
 */
using TooltipSystem;
using UnityEngine;
using UnityEngine.Localization.Settings;

public class RitualBellRelic : Relic
{
    public override string RelicName { get; } = "Relic_RitualBell";
    public override string RelicDescription { get; } = "Relic_RitualBell_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "RitualBell";
    public override int ItemCost { get; } = 210;


    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
            .GetEntry("Relic_RitualBell_FlavorText").Value;
    }

    public override void OnDeath(ICombat UnitThatDied, ref bool PreventsDeath)
    {
        if (UnitThatDied.GetIsPlayerControlled())
        {
            // Integer Random.Range excludes the maximum, so this yields 1 to 5. PreventsDeath is
            // left unchanged.
            int EnergyGained = UnityEngine.Random.Range(1, 6);
            DataManager.Instance.PlayerData.Energy += EnergyGained;
            BattleAreaController.Instance.DisplayEnergyPopup(EnergyGained);
            GUIController.Instance.RelicActivated(this);
        }
    }
}
