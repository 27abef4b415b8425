/*
 * Raises a created monster's MoreDamageMulti by 0.1 per bought rank, up to 3 ranks at 250 souls
 * each, so full purchase adds 0.3.
 */
using UnityEngine;

public class MetaProg_10MoreDamage : MetaProgression
{

    public override string UpgradeName => "MetaProg_10MoreDamage";
    public override string UpgradeDescription => "MetaProg_10MoreDamage_Description";
    public override int UpgradeCost => 250;
    public override int MaxUpgrades => 3;

    public override void OnZombieCreation(Monster ThisMonster)
    {

        ThisMonster.MoreDamageMulti += 0.1f * NumberOfUpgrades;
    }

}
