/*
 * Relic that gives each player-controlled combatant 1 regeneration and a Stats increment just
 * before combat, then signals activation.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
[System.Serializable]
public class LuckyWormRelic : Relic
{

    public override string RelicName { get; } = "Relic_LuckyWorm";
    public override string RelicDescription { get; } = "Relic_LuckyWorm_Description";
    public override string IconName { get; } = "LuckyWorm";
    /// <summary>
    /// RelicRarity is not overridden here, so the base class value applies.
    /// </summary>
    public override int ItemCost { get; } = 110;



    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_LuckyWorm_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {

        if (ThisMonster.GetIsPlayerControlled())
        {

            ThisMonster.AddRegen(1);
            // The increment has 10 in the fourth field and zero in every other field.
            ThisMonster.ModifyStats(new Stats(0, 0, 0, 10, 0, 0, 0, 0, 0, 0));
            GUIController.Instance.RelicActivated(this);

        }

    }




}
