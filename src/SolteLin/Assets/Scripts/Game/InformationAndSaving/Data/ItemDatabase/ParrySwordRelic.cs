/*
 * Relic that hits a random enemy for 35 percent of the dodged damage whenever a player-controlled
 * unit dodges, then signals activation.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
[System.Serializable]
public class ParrySwordRelic : Relic
{

    



    public override string RelicName { get; } = "Relic_ParrySword";
    public override string RelicDescription { get; } = "Relic_ParrySword_Description";
    public override string IconName { get; } = "ParrySwordIcon";
    public override Rarity RelicRarity { get; } = Rarity.Rare;
    public override int ItemCost { get; } = 200;








    public override void OnDodge(ICombat UnitThatDodged, float Damage)

    {

        if(UnitThatDodged.GetIsPlayerControlled())
        {
            // The integer Range excludes its upper bound, so any index from 0 to Count - 1 can be
            // picked. For example, 40 dodged damage deals 14 to that enemy, with the dodging unit
            // passed along.
            BattleAreaController.Instance.AllEnemyUnits[UnityEngine.Random.Range(0,BattleAreaController.Instance.AllEnemyUnits.Count)].GetComponent<UnitAI>().LoseLife(Damage*.35f, UnitThatDodged);

            GUIController.Instance.RelicActivated(this);

        }
    }



}
