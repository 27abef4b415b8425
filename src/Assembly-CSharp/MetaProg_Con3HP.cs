///<summary>
///On Zombie Creation.<br/>
///Gives all zombies 3 more HP.
///</summary>
public class MetaProg_Con3HP : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_Con3HP"; } }
    public override string UpgradeDescription {  get { return "MetaProg_Con3HP_Description"; } }

    public override int UpgradeCost { get { return 2500; } }
        
    public override int MaxUpgrades { get { return 1; } }


    public override void OnZombieCreation(Monster ThisMonster)
    {
        // Each upgrade raises the per-Constitution factor in GetMaxHealth from 2 to 2 plus
        // upgrades, so with 1 upgrade and the default Constitution of 3, max health goes from 6 to
        // 9.
        ThisMonster.ConHealthMultiAdd += NumberOfUpgrades;
    }
}
