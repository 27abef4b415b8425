/*
 * Adds 3 MoreHealth per bought rank to a created monster; 5 ranks at 250 souls each give at most
 * 15.
 */
using UnityEngine;

public class MetaProg_3Health : MetaProgression
{

    public override string UpgradeName => "MetaProg_3Health";
    public override string UpgradeDescription => "MetaProg_3Health_Description";
    public override int UpgradeCost => 250;
    public override int MaxUpgrades => 5;

    public override void OnZombieCreation(Monster ThisMonster)
    {

        ThisMonster.MoreHealth += 3 * NumberOfUpgrades;
    }

}
