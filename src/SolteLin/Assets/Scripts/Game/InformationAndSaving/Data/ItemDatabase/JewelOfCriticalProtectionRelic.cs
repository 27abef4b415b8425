/*
 * Relic that sets the cannot-be-crit flag whenever the crit hook fires for a unit not controlled
 * by the player. The crit multiplier is left untouched.
 */
using UnityEngine;


[System.Serializable]
public class JewelOfCriticalProtectionRelic : Relic
{

    public override string RelicName { get; } = "Relic_JewelOfCriticalProtection";
    public override string RelicDescription { get; } = "Relic_JewelOfCriticalProtection_Description";
    public override string IconName { get; } = "JewelOfProtectionRelic";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 250;










    public override void OnCrit(ref float CritMultiplier, ICombat ThisUnitCrit, ref bool CantBeCrit)
    {

        // Only the passed unit's side is checked. For a player-controlled unit, nothing changes
        // and no activation is signalled.
        if(ThisUnitCrit.GetIsPlayerControlled()==false)
        {
            CantBeCrit = true;
            GUIController.Instance.RelicActivated(this);

        }

    }

}
