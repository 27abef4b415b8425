///<summary>
///On Dodge.<br/>
///When a monster dodges it heals itself 5HP per upgrade.
///</summary>
public class MetaProg_HealOnDodge : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_HealOnDodge"; } }
    public override string UpgradeDescription { get { return "MetaProg_HealOnDodge_Description"; } }
    public override int UpgradeCost { get { return 2500; } }
    public override int MaxUpgrades { get { return 2; } }


    public override void OnDodge(UnitAI ThisUnitDodged)
    {
        // Only player-controlled units heal; 2 upgrades heal 10 per dodge.
        if(ThisUnitDodged.IsPlayerControlled == true && NumberOfUpgrades != 0)
        {
            ThisUnitDodged.Heal(NumberOfUpgrades * 5);
        }
    }


}
