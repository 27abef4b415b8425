/// <summary>
/// An enemy that casts spells in battle (UnitAI asks it when it is ready).
/// </summary>
public interface ISpellCaster
{
    ISpell CastRandomSpell(UnitAI ThisTarget);

    bool CastsSpellsOnAllTargets();

    bool IsReadyToCast();
}
