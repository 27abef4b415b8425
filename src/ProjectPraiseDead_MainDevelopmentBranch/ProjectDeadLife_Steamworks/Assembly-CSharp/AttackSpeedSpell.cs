/*
 * Spell costing 10 that adds 0.1 to the target monster's attack speed buff, so repeated casts
 * stack additively.
 */
using UnityEngine;

public class AttackSpeedSpell : ISpell
{
    public string SpellName => "Spell_AttackSpeed_Name";
    public string SpellDescription => "Spell_AttackSpeed_Description";
    public string SpellIconName => "AttackSpeedSpellIcon";
    public int SpellCost => 10;

    public void CastSpellOnTarget(UnitAI ThisTarget)
    {
        ThisTarget.ThisMonster.MonsterAttackSpeedBuffEffect += 0.1f;
    }
}
