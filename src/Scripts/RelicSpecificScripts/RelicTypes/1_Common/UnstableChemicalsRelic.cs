/*
 * Relic that trades life for stats on each attack by a player-controlled unit: the attacker loses
 * 2 life, then gets a stat change, and the activation is reported.
 */
using System;

[Serializable]
public class UnstableChemicalsRelic : Relic
{
    public override string RelicName { get; } = "Relic_UnstableChemicals";
    public override string RelicDescription { get; } = "Relic_UnstableChemicals_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "UnstableChemicalsIcon";
    public override int ItemCost { get; } = 110;
    
    public override void OnAttack(ICombat ThisAttacker, ICombat ThisDefender)
    {
        if (ThisAttacker.GetIsPlayerControlled())
        {
            ThisAttacker.LoseLife(2, null);
            // Only the first of the ten Stats arguments is nonzero.
            ThisAttacker.ModifyStats(new Stats(1,0,0,0,0,0,0,0,0,0));
            GUIController.Instance.RelicActivated(this);
        }
    }
}
