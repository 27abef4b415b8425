using UnityEngine;

public class Spike : IModifier
{
    public float AddsSpikes;

    public Spike(float SpikesToAdd)
    {
        this.AddsSpikes = SpikesToAdd;
    }

    /// <summary>
    /// Adds rather than sets, so several Spike modifiers stack.
    /// </summary>
    public void ApplyModifier(ref Stats stats)
    {
        stats.SpikeDamage += AddsSpikes;
    }
}
