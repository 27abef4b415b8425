/*
 * Relic that takes 8 off each hit a player-controlled unit takes, never letting the damage drop
 * below zero. It signals activation on each such hit.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;


[System.Serializable]
public class LemonsProtectionRelic : Relic
{

    public override string RelicName { get; } = "Relic_LemonsProtection";
    public override string RelicDescription { get; } = "Relic_LemonsProtection_Description";
    public override string IconName { get; } = "LemonsProtection";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 550;


    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_LemonsProtection_FlavorText").Value;
    }




    public override void OnDamageTaken(ref float DamageAmount, ICombat ThisMonster)
    {

        if(ThisMonster.GetIsPlayerControlled()==true)
        {
            // A flat reduction; for example 20 damage becomes 12.
            DamageAmount = DamageAmount - 8;

            // The clamp stops a small hit from going negative; for example 5 would become -3 and
            // is set to 0.
            if(DamageAmount<=0)
            {
                DamageAmount = 0;
            }

            // Signalled even when the whole hit was absorbed.
            GUIController.Instance.RelicActivated(this);

        }

    }

}
