///<summary>
///On Zombie Creation.<br/>
///Gives all Zombies +0.25 Crit Multi
///</summary>
public class MetaProg_CritMulti : MetaProgression
{

    public override string UpgradeName { get { return "MetaProg_CritMulti"; } }
    public override string UpgradeDescription { get { return "MetaProg_CritMulti_Description"; } }
    public override int UpgradeCost { get { return 250; } }
    public override int MaxUpgrades { get { return 4; } }



    public override void OnZombieCreation(Monster ThisMonster)
    {
        // Adds 0.25 per upgrade to what GetCritMulti returns on top of its base of 2, so at the
        // cap of 4 upgrades it returns 3 plus any relic bonus.
        ThisMonster.MoreCritMulti += 0.25f * NumberOfUpgrades;
    }

}
