/*
 * Relic that adds a flat 5 to the damage dealt by player-controlled units; 12 becomes 17.
 */
using UnityEngine;

[System.Serializable]
public class SpikedGlovesRelic : Relic
{
    public override string RelicName { get; } = "Relic_SpikedGloves";
    public override string RelicDescription { get; } = "Relic_SpikedGloves_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "SpikedGlovesIcon";
    public override int ItemCost { get; } = 150;
    
    public override void OnCalcDamage(ref float DealDamageAmount, ICombat UnitDoingTheDamage, ref bool CantBeDodged)
    {
        if (UnitDoingTheDamage.GetIsPlayerControlled())
        {
            // The bonus is added, not scaled, so it is the same for weak and strong hits.
            // CantBeDodged is untouched.
            DealDamageAmount += 5;
            GUIController.Instance.RelicActivated(this);
        }
    }
}
