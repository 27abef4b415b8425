/*
 * Epic relic that raises the damage of a player-controlled unit by the player's food divided by 50
 * whenever that damage is calculated. It also flashes the relic and never touches the undodgeable
 * flag.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class ChickenSoupRelic : Relic
{
    public override string RelicName { get; } = "Relic_ChickenSoup";
    public override string RelicDescription { get; } = "Relic_ChickenSoup_Description";
    public override string IconName { get; } = "ChickenSoupIcon";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 200;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_ChickenSoup_FlavorText").Value;
    }

    public override void OnCalcDamage(ref float DealDamageAmount, ICombat UnitThatDealtDamage, ref bool CantBeDodged)
    {
        if(UnitThatDealtDamage.GetIsPlayerControlled())
        {
            //GUI Alert
            GUIController.Instance.RelicActivated(this);

            // Example: with 150 food the damage rises by 3, and the bonus follows the current food
            // stock on every hit.
            DealDamageAmount = DealDamageAmount + (DataManager.Instance.PlayerData.Food / 50);
        }
    }
}
