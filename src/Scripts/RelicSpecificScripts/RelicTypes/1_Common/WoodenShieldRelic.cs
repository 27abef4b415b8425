/*
 * Relic that cuts each hit on a player-controlled unit by 4, never below zero: 10 becomes 6 and 3
 * becomes 0.
 */
using System;

[Serializable]
public class WoodenShieldRelic : Relic
{
    public override string RelicName { get; } = "Relic_WoodenShield";
    public override string RelicDescription { get; } = "Relic_WoodenShield_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "WoodenShieldIcon";
    public override int ItemCost { get; } = 230;
    
    public override void OnDamageTaken(ref float DamageAmount, ICombat ThisMonster)
    {
        if (ThisMonster.GetIsPlayerControlled())
        {
            DamageAmount -= 4;
            // Clamping keeps a small hit from going below zero. The activation is still reported
            // when the hit is reduced to zero.
            if (DamageAmount <= 0)
            {
                DamageAmount = 0;
            }
            GUIController.Instance.RelicActivated(this);
        }
    }
}
