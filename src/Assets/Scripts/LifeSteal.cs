using UnityEngine;

public class LifeSteal : IModifier
{
    /// <summary>
    /// This value is the amount of additional lifesteal to add
    /// </summary>
    public float AddsLifeSteal;

    public LifeSteal(float lifeSteal)
    {
        AddsLifeSteal = lifeSteal;
    }

    /// <summary>
    /// Adds to the value already in stats, so several modifiers stack instead of overwriting each
    /// other.
    /// </summary>
    public void ApplyModifier(ref Stats stats)
    {
        stats.LifeSteal += AddsLifeSteal;
    }
}
