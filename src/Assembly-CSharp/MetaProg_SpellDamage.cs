using System.Collections; //FOR UNITY

///<summary>
///On Spell Cast.<br/>
///Spells do 5 more damage per upgrade (if they actually do damage) (Temperamental).
///</summary>
public class MetaProg_SpellDamage : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_SpellDamage"; } }
    public override string UpgradeDescription { get { return "MetaProg_SpellDamage_Description"; } }
    public override int UpgradeCost { get { return 1000; } }
    public override int MaxUpgrades { get { return 3; } }

    /// <summary>
    /// Added to every spell's power, whatever the spell; 3 upgrades give +15.
    /// </summary>
    public override void OnSpellCast(ref int SpellPower)
    {
        SpellPower = SpellPower + (NumberOfUpgrades * 5);
    }

}
