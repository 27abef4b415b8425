/*
 * Relic that buffs every player unit on the battlefield whenever a spell is cast, and floats a
 * localized label above each unit. The spell and its target are ignored. Only the player unit list
 * held by BattleAreaController is read.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;


public class DistilledGriefRelic :Relic
{


    public override string RelicName { get; } = "Relic_DistilledGrief";
    public override string RelicDescription { get; } = "Relic_DistilledGrief_Description";
    public override string IconName { get; } = "DistilledGrief";
    public override Rarity RelicRarity { get; } = Rarity.Rare;
    public override int ItemCost { get; } = 225;



    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_DistilledGrief_FlavorText").Value;
    }

    public override void OnSpellCast(ISpell ThisSpell, GameObject ThisTarget)
    {

        foreach (GameObject Unit in BattleAreaController.Instance.AllPlayerUnits)
        {

            // Each unit gets the same Stats increment, with 1 in the first, second, fourth and
            // fifth fields and 0 in the rest.
            Unit.GetComponent<UnitAI>().ModifyStats(new Stats(1, 1, 0, 1, 1, 0, 0,0,0,0));

            GameObject PopUP;
            // The popup appears 4.5 units above the unit's position. Its size and colour are then
            // set, replacing whatever the prefab had.
            PopUP =GameObject.Instantiate(BattleAreaController.Instance.SpellCastPrefab, Unit.gameObject.transform.position+new Vector3(0,4.5f,0), Quaternion.identity);
            PopUP.GetComponent<FloatingText>().InitFloatText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("DistilledGrief").Value, false);
            PopUP.GetComponent<TMPro.TextMeshPro>().fontSize = 3;
            PopUP.GetComponent<TMPro.TextMeshPro>().color = Color.white;
        }
        // Signalled once per cast, after the loop, even when there are no player units.
        GUIController.Instance.RelicActivated(this);


    }




}
