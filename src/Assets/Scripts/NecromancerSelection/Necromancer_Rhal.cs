/*
 * Rhal, the default pick shown first on the selection screen and never locked.
 */
using UnityEngine;
public class Necromancer_Rhal : Necromancer
{

    public override string NecromancerName { get; } = "Rhal";

    public override string NecromancerSprite { get; set; } = "Necromancer_Rhal";




    public override Relic StartingRelic1 { get; set; }


    public override Relic StartingRelic2 { get; set; }


    /// <summary>
    /// Each call creates new relic objects; the relic properties stay null until this runs.
    /// </summary>
    public override void Init()
    {
        StartingRelic1 = new EyeOfControlRelic();
        StartingRelic2 = new GoldenGraveRelic();

    }



}
