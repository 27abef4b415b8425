/*
 * At each day start, adds 5 villagers per upgrade, so 3 upgrades give 15, then refreshes the
 * toolbar to show the new count; this class sets no upgrade cap.
 */
using UnityEngine;

///<summary>
///AT START OF DAY.<br/>
///gives +5 villagers per upgrade.
///</summary>
public class MetaProg_VillagerGain : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_VillagerGain"; } }
    public override string UpgradeDescription { get { return "MetaProg_VillagerGain_Description"; } }
    public override int UpgradeCost { get { return 1000; } }



    public override void OnDayStart()
    {
        DataManager.Instance.PlayerData.NumberOfVillagers += NumberOfUpgrades*5;
        GUIController.Instance.RefreshToolbarGUI();

    }

}
