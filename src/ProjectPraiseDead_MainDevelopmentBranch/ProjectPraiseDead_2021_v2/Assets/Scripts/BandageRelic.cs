/*
 * Relic that heals an attacker by 2 and flashes the relic after each attack. Only attackers that
 * are a UnitAI and player-controlled are healed, and the defender is ignored. Its rarity is left
 * at the enum default.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class BandageRelic : Relic
{
    public override Rarity RelicRarity { get; }
    public override string RelicName { get; } = "Relic_Bandage";
    public override string RelicDescription { get; } = "Relic_Bandage_Description";
    public override string IconName { get; } = "BandageIcon";
    public override int ItemCost { get; } = 120;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_Bandage_FlavorText").Value;
    }

    public override void OnAttack(ICombat ThisAttacker, ICombat ThisDefender)
    {
        // The type test comes first, so an attacker that is not a UnitAI is skipped even when it
        // is player-controlled.
        if(ThisAttacker is UnitAI)
        {
            if(ThisAttacker.GetIsPlayerControlled())
            {
                ThisAttacker.Heal(2f);

                //GUI Alert
                GUIController.Instance.RelicActivated(this);
            }
        }
    }
}
