/*
 * Spell costing 15 that subtracts 3 from the target monster's modified strength. There is no lower
 * bound, so repeated casts keep stacking.
 */
using UnityEngine;

public class WeakenSpell : ISpell
{
    public string SpellName => "Spell_Weaken_Name";
    public string SpellDescription => "Spell_Weaken_Description";
    public string SpellIconName => "WeakenSpellIcon";
    public int SpellCost => 15;

    public void CastSpellOnTarget(UnitAI ThisTarget)
    {
        ThisTarget.ThisMonster.ModifedMonsterStats.Strength = ThisTarget.ThisMonster.ModifedMonsterStats.Strength - 3;
    }
}
