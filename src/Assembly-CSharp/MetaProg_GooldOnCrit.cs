/*
 * On a critical hit by a player-controlled unit, grants 3 gold per upgrade, shows that amount as a
 * popup and plays a coin sound, so 3 upgrades yield 9 gold per crit.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

///<summary>
///On Direct Crit.<br/>
///Direct Crits grant 3 gold per upgrade.
///</summary>
public class MetaProg_GooldOnCrit : MetaProgression
{
    public override string UpgradeName { get { return "MetaProg_GoldOnCrit"; } }
    public override string UpgradeDescription { get { return "MetaProg_GoldOnCrit_Description"; } }
    public override int UpgradeCost { get { return 500; } }
    public override int MaxUpgrades { get { return 3; } }

    public override void OnCrit(float AmountOfDamage, ICombat PersonWhoDidTheCritAttack)
    {
        // With zero upgrades the gold gain, the popup and the sound are all skipped.
        if (PersonWhoDidTheCritAttack.GetIsPlayerControlled() == true && NumberOfUpgrades != 0)
        {


            DataManager.Instance.PlayerData.Gold += 3 * NumberOfUpgrades;
            BattleAreaController.Instance.DisplayGoldPopup(3 * NumberOfUpgrades);
            MasterAudio.PlaySoundAndForget("Coin");
        }
    }


}
