using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.<br/>
///+5% flat lifesteal gained per upgrade.
///</summary>
public class MetaProg_LifeSteal : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_LifeSteal"; } }
    public override string UpgradeDescription { get { return "MetaProg_LifeSteal_Description"; } }
    public override int UpgradeCost { get { return 2500; } }


    /// <summary>
    /// SetMonsterStats copies this into ModifedMonsterStats, and CalculateLifesteal adds weapon
    /// lifesteal to it. 0.05 per upgrade is a fraction, not a percent.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.LifeSteal += NumberOfUpgrades * 0.05f;


    }


}
