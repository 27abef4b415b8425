/*
 * Event-only relic that raises the attack speed buff of each player-controlled monster by 0.20
 * just before combat. Enemy units are left unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;


public class EmpoweredRelic :Relic
{


    public override string RelicName { get; } = "Relic_EmpoweredRelic";
    public override string RelicDescription { get; } = "Relic_EmpoweredRelic_Description";
    public override string IconName { get; } = "EmpoweredRelic";
    public override Rarity RelicRarity { get; } = Rarity.EventOnly;
    public override int ItemCost { get; } = 220;



    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_EmpoweredRelic_FlavorText").Value;
    }

    public override void PreCombat(ICombat ThisMonster)
    {

        // Enemy units also receive this hook, so the check limits both the buff and the activation
        // signal to the player's side.
        if(ThisMonster.GetIsPlayerControlled())
        {

            // Adds to the existing buff; for example 0.10 becomes 0.30.
            ThisMonster.GetMonster().MonsterAttackSpeedBuffEffect = ThisMonster.GetMonster().MonsterAttackSpeedBuffEffect + .20f;
            

            GUIController.Instance.RelicActivated(this);

        }

    }




}
