/*
 * Uncommon relic whose battle-phase demon part generation hook sets the duplicate flag on every
 * call and flashes the relic in the GUI. The generation chance passed by reference is left
 * unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

public class ArtistWax : Relic
{
    public override string RelicName { get; } = "Relic_ArtistWax";
    public override string RelicDescription { get; } = "Relic_ArtistWax_Description";
    public override string IconName { get; } = "ArtistWax";
    public override Rarity RelicRarity { get; } = Rarity.Uncommon;		
    public override int ItemCost { get; } = 160;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_ArtistWax_FlavorText").Value;
    }
    public override void OnDemonPartGenerationBattlePhase(ref float ChanceToGenerate, ref bool WIllDupe)
    {
        WIllDupe = true;

        //GUI Alert
        GUIController.Instance.RelicActivated(this);
    }
}
