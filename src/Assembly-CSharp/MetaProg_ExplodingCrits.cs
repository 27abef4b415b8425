/*
 * When a player-controlled unit lands a critical hit and the single upgrade is owned, every enemy
 * still above zero health takes a tenth of the crit's damage. The hit carries the attacker's
 * overkill setting and names the attacker as its source.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

///<summary>
///On Crit.<br/>
///All critical hits do 10% of their damage as explosion damage to every living enemy.
///</summary>
public class MetaProg_ExplodingCrits : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_ExplodingCrits"; } }
    public override string UpgradeDescription { get { return "MetaProg_ExplodingCrits_Description"; } }
    public override int UpgradeCost { get { return 2500; } }
    public override int MaxUpgrades { get { return 1; } }

    public override void OnCrit(float AmountOfDamage, ICombat PersonWhoDidTheCritAttack)
    {
        if(PersonWhoDidTheCritAttack.GetIsPlayerControlled() == true && NumberOfUpgrades == MaxUpgrades)
        {
            // Iterates over an array copy, so the loop is unaffected if TakeDamage changes
            // AllEnemyUnits.
            foreach (GameObject AllEnemyObject in BattleAreaController.Instance.AllEnemyUnits.ToArray())
            {
                if (AllEnemyObject.GetComponent<UnitAI>().ThisMonster.MonsterHealth > 0)
                {
                    // For example, a crit of 50 damage deals 5 to each living enemy.
                    AllEnemyObject.GetComponent<UnitAI>().TakeDamage(AmountOfDamage / 10f, false, true, PersonWhoDidTheCritAttack.GetMonster().DoesOverkillDamage, PersonWhoDidTheCritAttack);
                }
            }
        }
    }
}
