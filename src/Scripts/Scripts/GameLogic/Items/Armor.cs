public class Armor : IModifier
{
    public float AddsArmor;

    public Armor(float ArmorToAdd)
    {
        AddsArmor = ArmorToAdd;
    }


    /// <summary>
    /// Additive, so it stacks on whatever armor earlier modifiers left in stats.
    /// </summary>
    public void ApplyModifier(ref Stats stats)
    {
        stats.Armor += AddsArmor;
    }

}
