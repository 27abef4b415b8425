using System;
using TMPro;
using UnityEngine;


/// <summary>
/// A mutable stat bag. Because it is a class, modifiers change the shared instance in place.
/// </summary>
[Serializable]
public class Stats 
{
    public float Strength;
    public float Dexterity;
    public float Constitution;
    public float Luck;
    public float Endurance;
    public float Regeneration;
    public float SpikeDamage;
    public float Armor;
    public float LifeSteal;
    public float CritMulti;
    /// <summary>
    /// Callers pass values positionally. Swapping any two floats compiles silently, so keep the
    /// order in step with callers.
    /// </summary>
    public Stats(float Str, float Dex, float Con, float Lck, float End, float Regen, float spikeDamage, float armor, float lifeSteal, float critMulti)
    {
        Strength = Str;
        Dexterity = Dex;
        Constitution = Con;
        Luck = Lck;
        Endurance = End;
        Regeneration = Regen;
        this.SpikeDamage = spikeDamage;
        this.Armor = armor;
        this.LifeSteal = lifeSteal;
        this.CritMulti = critMulti;

    }

}
