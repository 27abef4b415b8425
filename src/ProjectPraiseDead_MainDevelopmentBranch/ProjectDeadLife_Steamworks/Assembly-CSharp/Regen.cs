/// <summary>
/// Modifier that adds its stored amount to the Regeneration stat each time it is applied.
/// </summary>
public class Regen : IModifier
{
    public float AddsRegen;

    public Regen(float RegenToAdd)
    {
        AddsRegen = RegenToAdd;
    }

    public void ApplyModifier(ref Stats stats)
    {
        stats.Regeneration += AddsRegen;
    }
}
