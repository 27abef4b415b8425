/// <summary>
/// Relic that turns deaths and composting into food. Villager deaths add one food per villager, and
/// each composted organ adds one. Both hooks call RefreshToolbarGUI after changing Food.
/// </summary>
[System.Serializable]
public class StrangeMeatRelic : Relic
{
    public override string RelicName { get; } = "Relic_StrangeMeat";
    public override string RelicDescription { get; } = "Relic_StrangeMeat_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "StrangeMeatIcon";
    public override int ItemCost { get; } = 70;
    
    public override void OnVillagerDeath(int Amount)
    {
        DataManager.Instance.PlayerData.Food += Amount;
        GUIController.Instance.RefreshToolbarGUI();
        GUIController.Instance.RelicActivated(this);
        
    }

    public override void OnOrganComposted(Part ThisOrgan)
    {
        DataManager.Instance.PlayerData.Food += 1;
        GUIController.Instance.RefreshToolbarGUI();
        GUIController.Instance.RelicActivated(this);
    }
}
