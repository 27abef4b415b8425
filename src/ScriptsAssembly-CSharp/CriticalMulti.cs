/*
 * Adds a fixed critical multiplier to a Stats value passed by reference.
 */
using UnityEngine;

public class CriticalMulti : IModifier
{
    public float AddsCriticalMulti;

    public CriticalMulti(float CritMulti)
    {
        AddsCriticalMulti = CritMulti;
    }
    public void ApplyModifier(ref Stats stats)
    {
        stats.CritMulti += AddsCriticalMulti;
    }
}
