/*
 * Relic that spends gold to restore villagers when villagers die, at one gold per villager,
 * converting as many deaths as the player's gold covers. It reads and writes the player data held
 * by DataManager directly.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;


public class GoldenAcornRelic :Relic
{


    public override string RelicName { get; } = "Relic_GoldenAcorn";
    public override string RelicDescription { get; } = "Relic_GoldenAcorn_Description";
    public override string IconName { get; } = "GoldenAcorn";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 150;



    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_GoldenAcorn_FlavorText").Value;
    }

    public override void OnVillagerDeath(int Amount)
    {

        // When gold covers the whole amount, for example 5 deaths with 20 gold, the player is left
        // with 15 gold and gains 5 villagers.
        if (Amount <= DataManager.Instance.PlayerData.Gold)
        {

            DataManager.Instance.PlayerData.Gold = DataManager.Instance.PlayerData.Gold - Amount;
            DataManager.Instance.PlayerData.NumberOfVillagers = DataManager.Instance.PlayerData.NumberOfVillagers + Amount;
            GUIController.Instance.RelicActivated(this);

        }

        else if (Amount > DataManager.Instance.PlayerData.Gold)
        {

            // Signalled only when more than 1 gold is held. Any gold, including a single coin, is
            // still converted below.
            if (DataManager.Instance.PlayerData.Gold > 1)
            {
                GUIController.Instance.RelicActivated(this);
            }

            // Partial case: 5 deaths with 3 gold adds 3 villagers and empties the purse. The
            // villager add must run before gold is zeroed, because it reads the gold value.
            DataManager.Instance.PlayerData.NumberOfVillagers = DataManager.Instance.PlayerData.NumberOfVillagers + DataManager.Instance.PlayerData.Gold;
            DataManager.Instance.PlayerData.Gold = 0;

        }

    }


}
