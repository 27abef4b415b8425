/*
 * Serializable base for meta upgrades, holding a name, description, cost, upgrade count and cap,
 * plus empty virtual hooks that subclasses override to react to game events.
 */
using UnityEngine;

[System.Serializable]
public class MetaProgression
{
    public virtual string UpgradeName { get; } = "";
    public virtual string UpgradeDescription { get; } = "";
    public virtual int UpgradeCost { get; } = 100;
    /// <summary>
    /// A plain public field, so it is serialized; it is the only per-instance state here.
    /// </summary>
    public int NumberOfUpgrades;
    public virtual int MaxUpgrades { get; } = 5;


    /// <summary>
    /// Marks this constructor for Newtonsoft.Json to use when rebuilding an instance from JSON.
    /// </summary>
    [Newtonsoft.Json.JsonConstructor]
    public MetaProgression()
    {

    }

   



    /// <summary>
    /// Empty by default, like the hooks below, so a subclass overrides only the events it needs.
    /// </summary>
    public virtual void OnCrit(float AmountOfDamage, ICombat PersonWhoDidTheCritAttack)
    {

    }

    public virtual void OnDodge(UnitAI ThisUnitDodged)
    {

    }

    public virtual void OnDayStart()
    {

    }

    public virtual void OnZombieCreation(Monster ThisMonster)
    {

    }

    public virtual void OnSpellCast(ref int SpellPower)
    {

    }

    public virtual void OnWorkDone(ref int Amount, WorkType ThisType)
    {

    }




}
