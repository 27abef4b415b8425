/*
 * Adds one Constitution per bought rank to the created monster's base stats, at a cost of 100
 * souls a rank.
 */
using UnityEngine;

public class MetaProg_Con : MetaProgression
{


    public override string UpgradeName => "MetaProg_Con";
    public override string UpgradeDescription => "MetaProg_Con_Description";
    public override int UpgradeCost => 100;

    public override void OnZombieCreation(Monster ThisMonster)
    {

        ThisMonster.BaseMonsterStats.Constitution += 1 * NumberOfUpgrades; //add constitution to the stats
    }


}
