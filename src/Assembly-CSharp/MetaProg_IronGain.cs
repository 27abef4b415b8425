/*
 * At each day start, adds 10 iron per upgrade to the player data, which is 20 at the cap of 2,
 * then refreshes the toolbar so the new total shows.
 */
using UnityEngine;

///<summary>
///At start of day.<br/>
///Gives 10 iron per upgrade.
///</summary>
public class MetaProg_IronGain : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_IronGain"; } }
    public override string UpgradeDescription { get { return "MetaProg_IronGain_Description"; } }
    public override int UpgradeCost { get { return 1000; } }
    public override int MaxUpgrades { get { return 2; } }



    public override void OnDayStart()
    {
        DataManager.Instance.PlayerData.Iron += NumberOfUpgrades * 10;
        GUIController.Instance.RefreshToolbarGUI();

    }

}
