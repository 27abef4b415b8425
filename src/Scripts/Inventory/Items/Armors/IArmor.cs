/// <summary>
/// An armor a zombie can wear (Monster.HeldArmor).
/// </summary>
public interface IArmor : IItem
{
    string ArmorName { get; }
    string ArmorDescription { get; }

    float Armor { get; }
    float SpeedAmount { get; }
    float SpikeDamage { get; }
    float DamageReduction { get; }

    //Shows the armor on the unit when it spawns in battle
    void Init(UnitAI ThisUnit);
}
