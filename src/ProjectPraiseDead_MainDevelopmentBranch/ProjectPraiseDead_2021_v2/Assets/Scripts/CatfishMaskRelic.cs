/*
 * Relic that, before combat, adds 3 regeneration to each player-controlled unit and flashes the
 * relic, leaving enemy units unchanged. Its rarity is not overridden in this class.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class CatfishMaskRelic : Relic
{
    public override string RelicName { get; } = "Relic_CatfishMask";
    public override string RelicDescription { get; } = "Relic_CatfishMask_Description";
    public override string IconName { get; } = "CatfishMask";
    public override int ItemCost { get; } = 210;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_CatfishMask_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {
        if(ThisMonster.GetIsPlayerControlled())
        {
            ThisMonster.AddRegen(3);

            //GUI Alert
            GUIController.Instance.RelicActivated(this);
        }
    }
}
