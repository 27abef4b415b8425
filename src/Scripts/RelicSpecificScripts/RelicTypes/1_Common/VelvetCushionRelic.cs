/*
 * Relic that adds 2 energy for each villager who dies; a call with Amount 3 adds 6 energy. It then
 * reports the activation.
 */
using UnityEngine;

public class VelvetCushionRelic : Relic
{
    public override string RelicName { get; } = "Relic_VelvetCushion";
    public override string RelicDescription { get; } = "Relic_VelvetCushion_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "VelvetCushion";
    public override int ItemCost { get; } = 120;
    
    public override void OnVillagerDeath(int Amount)
    {
        DataManager.Instance.PlayerData.Energy += 2 * Amount;
        GUIController.Instance.RelicActivated(this);
    }
}
