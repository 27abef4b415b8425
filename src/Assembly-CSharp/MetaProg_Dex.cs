using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.
///Zombies gain +1 stat in Dex.
///</summary>
public class MetaProg_Dex : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_Dex"; } }
    public override string UpgradeDescription { get { return "MetaProg_Dex_Description"; } }
    public override int UpgradeCost { get { return 100; } }



    /// <summary>
    /// Dexterity feeds GetDodgeChance: 3 Dex gives about 10.7%, 4 gives about 13.8%.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.Dexterity += NumberOfUpgrades;


    }


}
