/*
 * Relic that raises the critical multiplier of player-controlled units by 1, for example from 2 to
 * 3.
 */
using UnityEngine;

public class TinyDaggerRelic : Relic
{
    public override string RelicName { get; } = "Relic_TinyDagger";
    public override string RelicDescription { get; } = "Relic_TinyDaggerDescription";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "TinyDagger";
    public override int ItemCost { get; } = 120;
    
    public override void OnCrit(ref float CritMultiplier, ICombat ThisUnitCrit, ref bool CantBeCrit)
    {
        if (ThisUnitCrit.GetIsPlayerControlled())
        {
            CritMultiplier += 1;
            GUIController.Instance.RelicActivated(this);
        }
    }

    /// <summary>
    /// Adds the same 1, but without a player check or an activation report.
    /// </summary>
    public override void OnMonsterCardCheckCritMulti(ref float ThisAmount)
    {
        ThisAmount += 1;
    }
}
