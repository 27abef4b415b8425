using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.<br/>
///Zombies gain +1 stat in Luck.
///</summary>
public class MetaProg_Luck : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_Luck"; } }
    public override string UpgradeDescription { get { return "MetaProg_Luck_Description"; } }
    public override int UpgradeCost { get { return 100; } }



    /// <summary>
    /// Luck feeds GetCritChance: 3 Luck gives about 8.3%, 4 about 10.7%.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.Luck += NumberOfUpgrades;


    }


}
