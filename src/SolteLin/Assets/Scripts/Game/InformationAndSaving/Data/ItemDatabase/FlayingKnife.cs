/*
 * Relic that adds 0.30 to the chance of generating a demon part during the battle phase. The dupe
 * flag passed alongside is left untouched.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;



public class FlayingKnife :Relic
{


    public override string RelicName { get; } = "Relic_FlayingKnife";
    public override string RelicDescription { get; } = "Relic_FlayingKnife_Description";
    public override string IconName { get; } = "FlayingKnife";
    public override Rarity RelicRarity { get; } = Rarity.Uncommon;
    public override int ItemCost { get; } = 160;



    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_FlayingKnife_FlavorText").Value;
    }

    public override void OnDemonPartGenerationBattlePhase(ref float ChanceToGenerate, ref bool WIllDupe)
    {
       

        // Adds to the chance; for example 0.25 becomes 0.55. Nothing here caps the sum at 1, and
        // activation is signalled every time the hook runs.
        ChanceToGenerate = ChanceToGenerate + .30f;
        GUIController.Instance.RelicActivated(this);
    }


   




}
