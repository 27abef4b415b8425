/*
 * Relic that adds one to the computed number of shop upgrades. When it is bought, it also clears
 * the player's flag for the church having refreshed that day.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

public class GraveShovelRelic : Relic
{



    public override string RelicName { get; } = "Relic_GraveShovel";
    public override string RelicDescription { get; } = "Relic_GraveShovelDescription";
    public override string IconName { get; } = "GraveShovelIcon";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 140;



    public override void OnPurchase()
    {
        // The flag is cleared the moment the relic is bought, inside OnPurchase.
        DataManager.Instance.PlayerData.ChurchHasRefreshedForDay = false;
    }


    public override void OnCalculateTotalShopUpgrades(ref int Upgrades)
    {

        Upgrades = Upgrades + 1;

    }

















}
