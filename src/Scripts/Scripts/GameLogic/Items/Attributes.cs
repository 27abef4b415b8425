using UnityEngine;

[System.Serializable]
public class Attributes : IModifier
{
    [SerializeField]
    public float AddsStrength;
    public float AddsDexterity;
    public float AddsConstitution;
    public float AddsLuck;
    public float AddsEndurance;

    public Attributes(float StrToAdd, float DexToAdd, float ConToAdd, float LuckToAdd, float EnduranceToAdd)
    {
        AddsStrength = StrToAdd;
        AddsDexterity = DexToAdd;
        AddsConstitution = ConToAdd;
        AddsLuck = LuckToAdd;
        AddsEndurance = EnduranceToAdd;
    }

    /// <summary>
    /// Each field is added to its matching stat: zero leaves it unchanged, negatives lower it.
    /// Applying twice adds twice.
    /// </summary>
    public void ApplyModifier(ref Stats stats)
    {
        stats.Strength += AddsStrength;
        stats.Dexterity += AddsDexterity;
        stats.Constitution += AddsConstitution;
        stats.Luck += AddsLuck;
        stats.Endurance += AddsEndurance;
    }
}
