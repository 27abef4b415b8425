/*
 * Relic that makes the target lose 10 life when a spell is cast on a unit not controlled by the
 * player, then signals activation. Spells on the player's own units get no extra effect.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
public class NecromanticCrownRelic : Relic
{

    public override string RelicName { get; } = "Relic_NecromanticCrown";
    public override string RelicDescription { get; } = "Relic_NecromanticCrown_Description";
    public override string IconName { get; } = "NecromanticCrown";
    public override Rarity RelicRarity { get; } = Rarity.Rare;
    public override int ItemCost { get; } = 225;






    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_NecromanticCrown_FlavorText").Value;
    }

    public override void OnSpellCast(ISpell ThisSpell, GameObject ThisTarget)
    {


        // The target must carry a UnitAI component, which supplies both the side check and the
        // LoseLife call.
        if (ThisTarget.GetComponent<UnitAI>().IsPlayerControlled == false)
        {

            // The second argument is null here, whereas the parry relic passes the dodging unit.
            ThisTarget.GetComponent<UnitAI>().LoseLife(10, null);

            GUIController.Instance.RelicActivated(this);



        }


    }
}
