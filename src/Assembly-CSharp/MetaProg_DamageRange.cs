/*
 * Once the single upgrade is owned, zombies use the improved branch of Monster.GetDamageRange,
 * whose low end keeps the full strength value instead of losing a quarter of it.
 */
using UnityEngine;

///<summary>
///On Zombie Creation.
///Improves zombie damage range on weapons
///</summary>
public class MetaProg_DamageRange : MetaProgression
{

    public override string UpgradeName { get { return "MetaProg_DamageRange"; } }
    public override string UpgradeDescription { get { return "MetaProg_DamageRange_Description"; } }
    public override int UpgradeCost { get { return 1000; } }
    public override int MaxUpgrades { get { return 1; } }



    public override void OnZombieCreation(Monster ThisMonster)
    {
        // Only a fully bought upgrade sets the flag, and MonsterInitOverride clears it before each
        // re-creation.
        if (NumberOfUpgrades == MaxUpgrades)
        {
            ThisMonster.ImprovedDamageRange = true;
        }
    }



}
