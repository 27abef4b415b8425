/*
 * Spell costing 10 that deals 8 damage to its target. When the target is not player-controlled,
 * every meta-progression may first adjust that amount.
 */
using UnityEngine;

public class HurtSpell : ISpell
{
    public string SpellName => "Spell_Hurt_Name";
    public string SpellDescription => "Spell_Hurt_Description";
    public string SpellIconName => "HurtSpellIcon";
    public int SpellCost => 10;

    public void CastSpellOnTarget(UnitAI ThisTarget)
    {
        int SpellDamageAmount = 8;

        //Triggers an onSpellCast effect from metaprogression.
        if(!ThisTarget.IsPlayerControlled)
        {
            foreach (MetaProgression ThisProgression in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
            {
                ThisProgression.OnSpellCast(ref SpellDamageAmount);
            }
        }

        // No attacking unit is passed, so the damage has no source.
        ThisTarget.LoseLife(SpellDamageAmount, null);
    }
}
