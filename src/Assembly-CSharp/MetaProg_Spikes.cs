using System.Collections; //FOR UNITY

///<summary>
///On Zombie Creation.<br/>
///Gain 1 spike damage per upgrade.
///</summary>
public class MetaProg_Spikes : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_Spikes"; } }
    public override string UpgradeDescription { get { return "MetaProg_Spikes_Description"; } }
    public override int UpgradeCost { get { return 500; } }



    /// <summary>
    /// +1 per upgrade; copied into ModifedMonsterStats by SetMonsterStats.
    /// </summary>
    public override void OnZombieCreation(Monster ThisMonster)
    {
        ThisMonster.BaseMonsterStats.SpikeDamage += NumberOfUpgrades;


    }


}
