/// <summary>
/// A stat modifier on a part, applied to a monster's stats.
/// </summary>
public interface IModifier
{
    void ApplyModifier(ref Stats stats);
}
