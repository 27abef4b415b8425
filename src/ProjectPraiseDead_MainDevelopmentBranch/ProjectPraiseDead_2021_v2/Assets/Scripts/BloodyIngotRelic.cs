/*
 * Relic that turns each composted organ into iron by its rarity, from Common 1 up to Epic 5. It
 * adds that iron to the player's stock, flashes the relic and refreshes the toolbar so the new
 * total shows.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class BloodyIngotRelic : Relic
{
    public override Rarity RelicRarity { get; }
    public override string RelicName { get; } = "Relic_BloodyIngot";
    public override string RelicDescription { get; } = "Relic_BloodyIngot_Description";
    public override string IconName { get; } = "BloodyIngot";
    public override int ItemCost { get; } = 60;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_BloodyIngot_FlavorText").Value;
    }

    public override void OnOrganComposted(Part ThisOrgan)
    {
        // Stays 0 for any rarity outside the five cases, so such an organ adds no iron but still
        // triggers the alert above.
        int IronGainAmount = 0;

        //GUI Alert
        GUIController.Instance.RelicActivated(this);

        switch (ThisOrgan.Rarity)
        {
            case Rarity.Common:
                IronGainAmount = 1;
                break;

            case Rarity.Uncommon:
                IronGainAmount = 2;
                break;

            case Rarity.Rare:
                IronGainAmount = 3;
                break;

            case Rarity.Legendary:
                IronGainAmount = 4;
                break;

            case Rarity.Epic:
                IronGainAmount = 5;
                break;
        }

        DataManager.Instance.PlayerData.Iron += IronGainAmount;

        // Runs after the iron is added, so the toolbar shows the updated amount.
        GUIController.Instance.RefreshToolbarGUI();
    }
}
