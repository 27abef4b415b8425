/*
 * Raises a created monster's MoreDodgeChance by 0.01 per bought rank, up to 5 ranks at 250 souls
 * each, so 0.05 at most.
 */
using UnityEngine;

public class MetaProg_1DodgeChance : MetaProgression
{

    public override string UpgradeName => "MetaProg_1DodgeChance";
    public override string UpgradeDescription => "MetaProg_1DodgeChance_Description";
    public override int UpgradeCost => 250;
    public override int MaxUpgrades => 5;

    public override void OnZombieCreation(Monster ThisMonster)
    {

        ThisMonster.MoreDodgeChance += 0.01f * NumberOfUpgrades;
    }

}
