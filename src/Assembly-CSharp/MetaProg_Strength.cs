using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.<br/>
///Zombies gain +1 stat in Strength.
///</summary>
public class MetaProg_Strength : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_Strength"; } }
    public override string UpgradeDescription { get { return "MetaProg_Strength_Description"; } }
    public override int UpgradeCost { get { return 100; } }



    /// <summary>
    /// Strength drives both ends of GetDamageRange, so each point raises the maximum by 1.25 before
    /// multipliers.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.Strength += NumberOfUpgrades;


    }


}
