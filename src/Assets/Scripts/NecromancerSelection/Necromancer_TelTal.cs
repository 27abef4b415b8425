/*
 * Tel'Tal, shown second in the selection order; the sprite key drops the apostrophe.
 */
using UnityEngine;

public class Necromancer_TelTal : Necromancer
{
    public override string NecromancerName { get; } = "Tel'Tal";

    public override string NecromancerSprite { get; set; } = "Necromancer_TelTal";



    public override Relic StartingRelic1 { get; set; }


    public override Relic StartingRelic2 { get; set; }

    /// <summary>
    /// Each call creates new relic objects; the relic properties stay null until this runs.
    /// </summary>
    public override void Init()
    {
        StartingRelic1 = new DiamondWandRelic();
        StartingRelic2 = new GrimoireRelic();
    }





}
