using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.<br/>
///+0.25/s regen per upgrade.
///</summary>
public class MetaProg_Regen : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_Regen"; } }
    public override string UpgradeDescription { get { return "MetaProg_Regen_Description"; } }
    public override int UpgradeCost { get { return 500; } }


    /// <summary>
    /// 0.25 per upgrade, so 2 upgrades add 0.5 regeneration.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.Regeneration += NumberOfUpgrades * 0.25f;


    }


}
