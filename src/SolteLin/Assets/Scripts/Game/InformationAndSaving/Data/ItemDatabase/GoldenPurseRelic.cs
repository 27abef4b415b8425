/*
 * Relic that pays a random 2 to 4 gold each time a unit not controlled by the player dies. It
 * updates the gold total, the earned-gold statistic, a popup and the gold display, and leaves the
 * death-prevention flag alone.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
public class GoldenPurseRelic : Relic
{

    public override string RelicName { get; } = "Relic_GoldenPurse";
    public override string RelicDescription { get; } = "Relic_GoldenPurse_Description";
    public override string IconName { get; } = "GoldenPurse";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 60;








    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_GoldenPurse_FlavorText").Value;
    }

    public override void OnDeath(ICombat UnitThatDied, ref bool PreventsDeath)
    {

        // Only enemy deaths pay out; the deaths of player units are ignored here.
        if (UnitThatDied.GetIsPlayerControlled() == false)
        {

            // The integer Range excludes 5, so the roll is 2, 3 or 4.
            int RandomGold = UnityEngine.Random.Range(2, 5);
            BattleAreaController.Instance.DisplayGoldPopup(RandomGold);
            DataManager.Instance.PlayerData.StatGoldEarned = DataManager.Instance.PlayerData.StatGoldEarned + RandomGold;
            DataManager.Instance.PlayerData.Gold = DataManager.Instance.PlayerData.Gold + RandomGold;
            // Refreshed after the gold is added, so the display shows the new total.
            GUIController.Instance.UpdateGoldGUI(DataManager.Instance.PlayerData.Gold);

            GUIController.Instance.RelicActivated(this);



        }

    }

}
