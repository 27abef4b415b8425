/*
 * Adjov, shown third in the selection order and locked until MaxRitualLevel reaches 2.
 */
using UnityEngine;

public class Necromancer_Adjov : Necromancer
{

    public override string NecromancerName { get; } = "Adjov";

    public override string NecromancerSprite { get; set; } = "Necromancer_Adjov";


    public override Relic StartingRelic1 { get; set; }


    public override Relic StartingRelic2 { get; set; }

    /// <summary>
    /// Each call creates new relic objects; the relic properties stay null until this runs.
    /// </summary>
    public override  void Init()
    {
        StartingRelic1 = new DoctorsBagRelic();
        StartingRelic2 = new CrystalHeartRelic();
    }



}
