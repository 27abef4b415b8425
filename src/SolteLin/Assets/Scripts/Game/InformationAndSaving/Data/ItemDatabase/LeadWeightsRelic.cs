/*
 * Relic that multiplies damage by 1.20 when the dealing unit is player-controlled. The
 * cannot-be-dodged flag is not touched.
 */
using UnityEngine;


[System.Serializable]
public class LeadWeightsRelic : Relic
{

    public override string RelicName { get; } = "Relic_LeadWeights";
    public override string RelicDescription { get; } = "Relic_LeadWeights_Description";
    public override string IconName { get; } = "LeadWeights";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 220;










    public override void OnCalcDamage(ref float DealDamageAmount, ICombat UnitThatDealtDamage, ref bool CantBeDodged)
    {

        if(UnitThatDealtDamage.GetIsPlayerControlled()==true)
        {

            // For example, 10 damage becomes 12. The result stays a float, and no rounding happens
            // here.
            DealDamageAmount = DealDamageAmount * 1.20f;

            GUIController.Instance.RelicActivated(this);

        }

    }


}
