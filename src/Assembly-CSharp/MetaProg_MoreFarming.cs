///<summary>
///On Work as a Farmer.<br/>
///Work Done as a Farmer is increased by 25% (rounded up).
///</summary>
public class MetaProg_MoreFarming : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_MoreFarming"; } }
    public override string UpgradeDescription { get { return "MetaProg_MoreFarming_Description"; } }
    public override int UpgradeCost { get { return 2500; } }
    public override int MaxUpgrades { get { return 1; } }


    public override void OnWorkDone(ref int Amount, WorkType ThisType)
    {
        // The 25% applies once whatever NumberOfUpgrades is; other work types pass through
        // unchanged.
        if(NumberOfUpgrades != 0 && ThisType == WorkType.Farming)
        {
            float ThisAmount = Amount;
            ThisAmount *= 1.25f;
            // Rounded up, so small amounts gain more than 25%: 1 becomes 2, 4 becomes 5, 5 becomes
            // 7.
            Amount = UnityEngine.Mathf.CeilToInt(ThisAmount);
        }
    }

}
