/// <summary>
/// A spell cast on a unit in battle, by the player or by an enemy spellcaster.
/// </summary>
public interface ISpell
{
    string SpellName { get; }
    string SpellDescription { get; }
    string SpellIconName { get; }
    int SpellCost { get; }

    void CastSpellOnTarget(UnitAI ThisTarget);
}
