/*
 * Relic that may give the player a random part when an enemy unit dies. It only tries while the
 * inventory holds fewer Part items than MaxPlayerInventorySize. After a random roll it picks one
 * of five rarities with equal odds, reports the activation and adds a part from its
 * RandomPartGenerator.
 */
using System.Linq;
using UnityEngine;

[System.Serializable]
public class WovenBasketRelic : Relic
{
    public override string RelicName { get; } = "Relic_WovenBasket";
    public override string RelicDescription { get; } = "Relic_WovenBasket_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "WovenBasket";
    public override int ItemCost { get; } = 80;

    /// <summary>
    /// One generator per relic instance, created with the relic and reused for every drop.
    /// </summary>
    private RandomPartGenerator NewParts = new RandomPartGenerator();
    
    public override void OnDeath(ICombat UnitThatDied, ref bool PreventsDeath)
    {
        if (UnitThatDied.GetIsPlayerControlled() == false)
        {
            // Only Part items count toward the limit, so other items in the inventory never block
            // a drop.
            int AmountOfPartsCount = DataManager.Instance.PlayerData.PlayerInventoryItems.Where(x => x is Part).Count();

            if (AmountOfPartsCount < DataManager.Instance.PlayerData.MaxPlayerInventorySize)
            {
                // Drop Parts 20% chance to drop.
                if (UnityEngine.Random.value < 0.20f)
                {
                    Rarity TempRarity = Rarity.Common;
                    // Integer Random.Range excludes 5, so each value from 0 to 4 maps to one
                    // rarity with a one-in-five chance.
                    int RandomNum = UnityEngine.Random.Range(0, 5);
                    if (RandomNum == 0)
                    {
                         TempRarity = Rarity.Common;
                    }

                    if (RandomNum == 1)
                    {
                        TempRarity = Rarity.Uncommon;
                    }

                    if (RandomNum == 2)
                    {
                        TempRarity = Rarity.Rare;
                    }

                    if (RandomNum == 3)
                    {
                        TempRarity = Rarity.Legendary;
                    }

                    if (RandomNum == 4)
                    {
                        TempRarity = Rarity.Epic;
                    }
                    
                    GUIController.Instance.RelicActivated(this);
                    DataManager.Instance.AddItemToPlayerInventory(NewParts.GenerateRandomPart(TempRarity, true));
                }
            }
            
            
        }
    }
}
