/*
 * Epic relic that, before combat, raises a player-controlled unit's max HP by 2 for each relic the
 * player has collected and flashes the relic. Enemy units get nothing.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class BloodOfTheInnocentRelic : Relic
{
    public override string RelicName { get; } = "Relic_BloodOfTheInnocent";
    public override string RelicDescription { get; } = "Relic_BloodOfTheInnocent_Decription";
    public override string IconName { get; } = "BloodOfTheInnocent";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 200;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_BloodOfTheInnocent_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {
        if (ThisMonster.GetIsPlayerControlled())
        {
            // The count is read when combat starts, so with 6 collected relics the unit gains 12
            // max HP.
            ThisMonster.AddMaxHP(2 * DataManager.Instance.PlayerData.CollectedRelics.Count);

            //GUI Alert
            GUIController.Instance.RelicActivated(this);
        }
    }
}
