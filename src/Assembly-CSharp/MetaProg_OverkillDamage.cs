/*
 * Sets the zombie's overkill flag only when the single upgrade is owned. Exploding crits also read
 * this flag as the attacker's overkill setting.
 */
using UnityEngine;

///<summary>
///On Zombie Creation.
///Gives overkill damage
///</summary>
public class MetaProg_OverkillDamage : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_OverkillDamage"; } }
    public override string UpgradeDescription { get { return "MetaProg_OverkillDamage_Description"; } }
    public override int UpgradeCost { get { return 500; } }
    public override int MaxUpgrades { get { return 1; } }



    public override void OnZombieCreation(Monster ThisMonster)
    {
        if (NumberOfUpgrades == MaxUpgrades)
        {
            // MonsterInitOverride clears this flag before stats are rebuilt.
            ThisMonster.DoesOverkillDamage = true;
        }
    }



}
