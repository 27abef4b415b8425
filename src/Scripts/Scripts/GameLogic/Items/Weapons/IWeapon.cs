/// <summary>
/// A weapon a zombie can hold (Monster.HeldWeapon).
/// </summary>
public interface IWeapon : IItem
{
    string WeaponName { get; }
    string WeaponDescription { get; }

    float AttacksPerSecond { get; }
    float DamageMultiplier { get; }
    float LifeSteal { get; }

    //How close the unit has to be to its target to attack
    float Range { get; }

    //Shows the weapon on the unit when it spawns in battle
    void Init(UnitAI ThisUnit);
}
