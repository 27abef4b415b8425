/*
 * Springstep, shown fourth in the selection order and locked until MaxRitualLevel reaches 3.
 */
using UnityEngine;

public class Necromancer_Springstep : Necromancer
{

    public override string NecromancerName { get; } = "Springstep";

    public override string NecromancerSprite { get; set; } = "Necromancer_Springstep";


    public override Relic StartingRelic1 { get; set; }


    public override Relic StartingRelic2 { get; set; }

    /// <summary>
    /// Each call creates new relic objects; the relic properties stay null until this runs.
    /// </summary>
    public override void Init()
    {
        StartingRelic1 = new HedgeHogRelic();
        StartingRelic2 = new WoodenShieldRelic();
    }





}
