/*
 * Spell costing 10 that raises the target monster's maximum and current health by 10 each.
 */
using UnityEngine;

public class FortifyHealthSpell : ISpell
{
    public string SpellName => "Spell_FortifyHealth_Name";
    public string SpellDescription => "Spell_FortifyHealth_Description";
    public string SpellIconName => "FortifyHealthSpellIcon";

    public int SpellCost => 10;

    public void CastSpellOnTarget(UnitAI ThisTarget)
    {
        ThisTarget.ThisMonster.MonsterHealthMax += 10;
        // Raising current health as well means the gain is usable at once, not just extra room.
        ThisTarget.ThisMonster.MonsterHealth += 10;
    }

}
