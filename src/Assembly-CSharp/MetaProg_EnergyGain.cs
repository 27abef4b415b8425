///<summary>
///AT START OF DAY.<br/>
///Energy +2 per upgrade.
///</summary>
public class MetaProg_EnergyGain : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_EnergyGain"; } }
    public override string UpgradeDescription { get { return "MetaProg_EnergyGain_Description"; } }
    public override int UpgradeCost { get { return 500; } }



    public override void OnDayStart()
    {
        // Adds 2 energy per upgrade each day start, so 3 upgrades give 6; this class sets no
        // upgrade cap of its own.
        DataManager.Instance.PlayerData.Energy += NumberOfUpgrades * 2;
        // Refreshes the toolbar so the new energy total shows at once.
        GUIController.Instance.RefreshToolbarGUI();

    }

}
