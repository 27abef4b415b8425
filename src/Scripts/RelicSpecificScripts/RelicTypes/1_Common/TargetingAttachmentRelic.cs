/*
 * Relic that makes attacks by player-controlled units holding a Crossbow impossible to dodge, by
 * setting the ref flag CantBeDodged. Damage is not changed.
 */
using System;

[Serializable]
public class TargetingAttachmentRelic : Relic
{
    public override string RelicName { get; } = "Relic_TargetingAttachment";
    public override string RelicDescription { get; } = "Relic_TargetingAttachment_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "TargetingAttachment";
    public override int ItemCost { get; } = 110;

    public override void OnCalcDamage(ref float DealDamageAmount, ICombat UnitThatDealtDamage, ref bool CantBeDodged)
    {
        if (UnitThatDealtDamage.GetIsPlayerControlled())
        {
            if (UnitThatDealtDamage.GetMonster().HeldWeapon != null)
            {
                // The is check also matches subclasses of Crossbow. Other weapons leave the flag
                // as it was.
                if (UnitThatDealtDamage.GetMonster().HeldWeapon is Crossbow)
                {
                    CantBeDodged = true;
                    GUIController.Instance.RelicActivated(this);
                }
            }
            
        }
    }
}
