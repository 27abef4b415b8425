/*
 * Fills a monster card UI from a Monster. Each stat label gets a localized name from the
 * PraiseDead_Localization table followed by the monster's value. The weapon, armor and body-part
 * inventories are emptied and refilled from what the monster holds. All the work happens in one
 * public method that other code calls; the card keeps no monster reference of its own, so that
 * method must be called again whenever the monster changes. Two flags decide whether the body-part
 * panel is hidden, rebuilt, or left as it is.
 */
using Assets.Scripts.Monster.Relic.Flasks;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;

public class MonsterCard : MonoBehaviour
{
    public TMP_InputField NameField;
    public TextMeshProUGUI StrText;
    public TextMeshProUGUI DexText;
    public TextMeshProUGUI ConText;
    public TextMeshProUGUI EndText;
    public TextMeshProUGUI LckText;
    public TextMeshProUGUI DamageText;
    public TextMeshProUGUI HealthText;
    public TextMeshProUGUI DamageReductionText;
    public TextMeshProUGUI DodgeChanceText;
    public TextMeshProUGUI CritChanceText;

    public TextMeshProUGUI SpikeText;
    public TextMeshProUGUI CritMultiText;
    public TextMeshProUGUI ArmorText;
    public TextMeshProUGUI RegenText;
    public TextMeshProUGUI LifestealText;
    public TextMeshProUGUI AttacksPerSecond;

    /// <summary>
    /// Inventory widgets that mirror the monster's body parts, held weapon and held armor; each one
    /// is cleared before it is refilled.
    /// </summary>
    public Inventory CardPartsInventory;
    public Inventory WeaponInventory;
    public Inventory ArmorInventory;
    /// <summary>
    /// PartsHolder wraps the body-part slots; ExtraPartSlot is an additional slot that is switched
    /// on when the player's collected relics include a DoctorsBagRelic.
    /// </summary>
    public GameObject PartsHolder;
    public GameObject ExtraPartSlot;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// ShowParts false hides the parts panel. ShowParts true with OnlyUpdateStats false shows the
    /// panel and rebuilds its parts. ShowParts true with OnlyUpdateStats true refreshes stats and
    /// equipment but leaves the parts panel and its contents untouched.
    /// </summary>
    public void UpdateCardWithThisMonster(Monster ThisMonster, bool ShowParts, bool OnlyUpdateStats)
    {
        // Runs before any stat is read, so every value below comes from the monster's state after
        // this call.
        ThisMonster.MonsterInitOverride();
        NameField.text = ThisMonster.MonsterName;
        // Each label is the localized entry text, a colon and the value; the table is looked up
        // again on every line.
        StrText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Strength").Value + ": " + ThisMonster.ModifedMonsterStats.Strength.ToString();
        DexText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Dexterity").Value + ": " + ThisMonster.ModifedMonsterStats.Dexterity.ToString();
        ConText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Constitution").Value + ": " + ThisMonster.ModifedMonsterStats.Constitution.ToString();
        EndText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Endurance").Value + ": " + ThisMonster.ModifedMonsterStats.Endurance.ToString();
        LckText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Luck").Value + ": " + ThisMonster.ModifedMonsterStats.Luck.ToString();
        // Prints x and y of the damage range with one decimal, so (2, 4.5) shows as 2.0-4.5; the
        // range is fetched twice, once for each end.
        DamageText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Damage").Value + ": " + ThisMonster.GetDamageRange().x.ToString("F1") + "-" + ThisMonster.GetDamageRange().y.ToString("F1");
        HealthText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Health").Value + ": " + ThisMonster.GetMaxHealth().ToString();
        // F0 rounds to a whole number before the percent sign is appended, so these getters are
        // printed as values that are already percentages.
        DamageReductionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_DR").Value + ": " + ThisMonster.CalculateDamageReduction().ToString("F0") + "%";
        DodgeChanceText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Dodge").Value + ": " + ThisMonster.GetDodgeChance().ToString("F0") + "%";
        CritChanceText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_CritChance").Value + ": " + ThisMonster.GetCritChance().ToString("F0") + "%";
        SpikeText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Spike").Value + ": " + ThisMonster.ModifedMonsterStats.SpikeDamage.ToString("F0");
        CritMultiText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_CritMulti").Value + ": " + ThisMonster.GetCritMulti().ToString("F0") + "x";
        // Lifesteal is scaled by 100 before formatting, so a returned 0.15 shows as 15%.
        LifestealText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_LifestealText").Value + ": " + (100 * ThisMonster.CalculateLifesteal()).ToString("F0") + "%";
        RegenText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Regen").Value + ": " + ThisMonster.ModifedMonsterStats.Regeneration.ToString("F0");
        ArmorText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Armor").Value + ": " + ThisMonster.CalculateArmor().ToString("F0");
        // Uses a space instead of a colon, and two decimals, so 1.5 shows as 1.50.
        AttacksPerSecond.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Weapon_AttacksPerSecond").Value + " " + ThisMonster.CalculateAttacksPerSecond().ToString("F2");
        // Both equipment slots are emptied first so that a card reused for another monster keeps
        // no old items; a null weapon or armor leaves its slot empty.
        WeaponInventory.RemoveAllInventoryItems();
        ArmorInventory.RemoveAllInventoryItems();
        if(ThisMonster.HeldWeapon != null)
        {
            WeaponInventory.AddItemToInventory(ThisMonster.HeldWeapon);
        }
        if(ThisMonster.HeldArmor != null)
        {
            ArmorInventory.AddItemToInventory(ThisMonster.HeldArmor);
        }
        if(ShowParts == true)
        {
            if (OnlyUpdateStats == false)
            {
                PartsHolder.SetActive(true);
                // Matches if at least one collected relic is a DoctorsBagRelic, subclasses
                // included.
                if(DataManager.Instance.PlayerData.CollectedRelics.Any(x => x is DoctorsBagRelic))
                {
                    ExtraPartSlot.SetActive(true);
                }
                // Clearing before the loop keeps parts from an earlier monster or call from piling
                // up; parts are added in BodyParts order.
                CardPartsInventory.RemoveAllInventoryItems();
                foreach (Part P in ThisMonster.MonsterBody.BodyParts)
                {
                    CardPartsInventory.AddItemToInventory(P);
                }
            }   
        }
        else
        {
            PartsHolder.SetActive(false);
        }
    }
}
