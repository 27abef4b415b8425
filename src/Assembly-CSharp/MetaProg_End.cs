using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.
///Zombies gain +1 stat in End.
///</summary>
public class MetaProg_End : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_End"; } }
    public override string UpgradeDescription { get { return "MetaProg_End_Description"; } }
    public override int UpgradeCost { get { return 100; } }



    /// <summary>
    /// Endurance feeds CalculateDamageReduction: 3 End gives about 8.3 points, 4 gives about 10.7.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.Endurance += NumberOfUpgrades;


    }

}
