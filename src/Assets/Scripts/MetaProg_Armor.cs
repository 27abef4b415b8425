/*
 * Adds one point of MonsterDamageThreshold per bought rank to a created monster, at a cost of 1000
 * souls a rank.
 */
using UnityEngine;

public class MetaProg_Armor : MetaProgression
{

    public override string UpgradeName => "MetaProg_Armor";
    public override string UpgradeDescription => "MetaProg_Armor_Description";
    public override int UpgradeCost => 1000;

    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.MonsterDamageThreshold += 1 * NumberOfUpgrades;
    }

}
