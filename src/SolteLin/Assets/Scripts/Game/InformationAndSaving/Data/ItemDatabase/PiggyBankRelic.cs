/*
 * Relic that banks villager deaths as StoredSouls, capped at 100, and adds the banked amount to
 * the player's gold at each new day. The stored count is also shown in front of the flavor text.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class PiggyBankRelic : Relic
{

    public override string RelicName { get; } = "Relic_PiggyBank";
    public override string RelicDescription { get; } = "Relic_PiggyBank_Description";
    public override string IconName { get; } = "PiggyBank";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 160;
    /// <summary>
    /// A public field, so it is serialized with the relic instance.
    /// </summary>
    public int StoredSouls;







    public override string GetFlavorText()
    {

        return StoredSouls.ToString()+" "+ LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_PiggyBank_FlavorText").Value;
    }

    public override void OnVillagerDeath(int Amount)
    {

        StoredSouls = StoredSouls + Amount;
        GUIController.Instance.RelicActivated(this);

        // The cap is applied after adding; for example 95 stored plus 10 deaths gives 105, which
        // is clamped to 100.
        if (StoredSouls>100)
        {
            StoredSouls = 100;
        }

    }

    public override void OnNewDay()
    {

        // Gold is set through UpdatePlayerGold to the current total plus the stored amount.
        // StoredSouls itself is not changed here.
        DataManager.Instance.UpdatePlayerGold(DataManager.Instance.GetCurrentGold() + StoredSouls);
        GUIController.Instance.RelicActivated(this);

    }


}
