///<summary>
///On Zombie Creation.<br/>
///Gives all Monsters 3% more DR
///</summary>
public class MetaProg_DamageReduction : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_DamageReduction"; } }
    public override string UpgradeDescription { get { return "MetaProg_DamageReduction_Description"; } }
    public override int UpgradeCost { get { return 250; } }

    public override int MaxUpgrades { get { return 3; } }

    public override void OnZombieCreation(Monster ThisMonster)
    {
        // Each upgrade adds 0.03 to MoreDR, which CalculateDamageReduction multiplies by 100, so 3
        // upgrades give 9 points of reduction, still under the 90 cap.
        ThisMonster.MoreDR += 0.03f * NumberOfUpgrades;
    }


}
