/*
 * Shows a compact stat tooltip for a monster and keeps it on screen. UpdateCardWithThisMonster
 * remembers the monster, activates the tooltip object and writes localized label-value text for
 * each stat; RefreshCard redraws from that remembered monster. Two positioning methods each clamp
 * a tooltip RectTransform's anchoredPosition to padded bounds. One uses the parent canvas size
 * together with the scaler's reference resolution; the other uses the reference resolution alone.
 */
using Assets.Scripts.Monster.Relic.Flasks;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class MonsterCardTooltip : MonoBehaviour
{
    public TextMeshProUGUI NameText;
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
    public GameObject Tooltip;
    /// <summary>
    /// Last monster passed to UpdateCardWithThisMonster; RefreshCard reads it, so it must be set
    /// before a refresh.
    /// </summary>
    public Monster CurrentDisplayMonster;
    private bool MouseOver;

    public void UpdateCardWithThisMonster(Monster ThisMonster)
    {
        // Stored first so that RefreshCard can redraw the same monster later.
        CurrentDisplayMonster = ThisMonster;
        Tooltip.SetActive(true);
        NameText.text = ThisMonster.MonsterName;
        DamageText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Damage").Value + ": " + ThisMonster.GetDamageRange().x.ToString("F1") + "-" + ThisMonster.GetDamageRange().y.ToString("F1");
        // Reads MonsterHealthMax directly rather than calling a getter.
        HealthText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Health").Value + ": " + ThisMonster.MonsterHealthMax.ToString();
        DamageReductionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_DR").Value + ": " + ThisMonster.CalculateDamageReduction().ToString("F0") + "%";
        DodgeChanceText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Dodge").Value + ": " + ThisMonster.GetDodgeChance().ToString("F0") + "%";
        CritChanceText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_CritChance").Value + ": " + ThisMonster.GetCritChance().ToString("F0") + "%";
        SpikeText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Spike").Value + ": " + ThisMonster.ModifedMonsterStats.SpikeDamage.ToString("F0");
        CritMultiText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_CritMulti").Value + ": " + ThisMonster.GetCritMulti().ToString("F0") + "x";
        // Scaled by 100, so a returned 0.15 shows as 15%.
        LifestealText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_LifestealText").Value + ": " + (100 * ThisMonster.CalculateLifesteal()).ToString("F0") + "%";
        RegenText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Regen").Value + ": " + ThisMonster.ModifedMonsterStats.Regeneration.ToString("F0");
        ArmorText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Armor").Value + ": " + ThisMonster.CalculateArmor().ToString("F0");
        AttacksPerSecond.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Weapon_AttacksPerSecond").Value + " " + ThisMonster.CalculateAttacksPerSecond().ToString("F2");

    }
    
    /// <summary>
    /// Needs a monster set by an earlier UpdateCardWithThisMonster call, because the update reads
    /// fields of the stored monster.
    /// </summary>
    public void RefreshCard()
    {
        UpdateCardWithThisMonster(CurrentDisplayMonster);
    }
    /// <summary>
    /// Clamps the tooltip inside the parent canvas with a 10-unit margin, treating anchoredPosition
    /// as measured from the canvas's lower-left corner; the result is written once at the end.
    /// </summary>
    public void NewNew_PositionTooltip(RectTransform tooltip)
    {
        // Forces layout now so that rect.size reflects any text just written; otherwise the size
        // measured below could belong to the previous content.
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);
        Vector2 Anchor = tooltip.anchoredPosition;
        Vector2 Size = tooltip.rect.size;
        Canvas parent = tooltip.GetComponentInParent<Canvas>();
        // The canvas size comes from the parent canvas RectTransform's sizeDelta, in canvas units.
        Vector2 canvasSize = parent.GetComponent<RectTransform>().sizeDelta;
        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();
        float padding = 10;

        float PosX = Anchor.x;
        float PosY = Anchor.y;
        float xOffSet;
        float yOffSet;
        // xOffSet is half the extra width of the canvas over the reference width; a 2133-wide
        // canvas with a 1920 reference gives 106.5, and the right bound is pulled in by that
        // amount.
        xOffSet = (canvasSize.x - scaler.referenceResolution.x) / 2;
        Debug.Log(canvasSize + "  " + Anchor);
        if (PosX<padding)
        {
            PosX = padding;
        }
        Debug.Log(xOffSet + " + " + PosX + " + " + Size.x + " vs " + (xOffSet + scaler.referenceResolution.x - padding));
        // The right limit is canvas width minus xOffSet minus padding. With the numbers above and
        // a 300-wide tooltip the limit is 2016.5, so PosX 1900 becomes 1716.5. Because this runs
        // after the left clamp, a tooltip too wide to fit ends up right-aligned rather than at the
        // left margin.
        if (PosX + Size.x > (canvasSize.x - xOffSet - padding))
        {
            Debug.Log("adjust from right");
            PosX = canvasSize.x - Size.x - padding - xOffSet;
        }

        // The top clamp runs before the bottom clamp, so a tooltip taller than the canvas ends up
        // at PosY equal to padding.
        if (PosY + Size.y > (canvasSize.y - padding))
        {
            PosY = canvasSize.y - Size.y - padding;
        }
        if (PosY < padding)
        {
            PosY = padding;
        }

        tooltip.anchoredPosition = new Vector2(PosX, PosY);
    }
    /// <summary>
    /// Clamps the tooltip against the scaler's reference resolution with a 30-unit margin. It
    /// writes anchoredPosition after each check, so later checks see earlier adjustments.
    /// </summary>
    public void New_PositionTooltip(RectTransform tooltip)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);
        Vector2 Anchor = tooltip.anchoredPosition;
        Vector2 Size = tooltip.rect.size;
        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();
        float padding = 30;
        if (tooltip.anchoredPosition.x < padding)
        {
            tooltip.anchoredPosition = new Vector2(padding, tooltip.anchoredPosition.y);
        }
        // Screen.height times referenceResolution.y over Screen.height reduces to
        // referenceResolution.y. With 1080 and a 200-high tooltip, y is capped at 850.
        if (tooltip.anchoredPosition.y + Size.y + padding > (Screen.height * (scaler.referenceResolution.y / Screen.height)))
        {
            tooltip.anchoredPosition = new Vector2(tooltip.anchoredPosition.x, (Screen.height * (scaler.referenceResolution.y / Screen.height)) - padding - Size.y);
        }

        // The right clamp reduces to referenceResolution.x in the same way: with 1920 and a
        // 300-wide tooltip, x is capped at 1590.
        if (tooltip.anchoredPosition.x + Size.x + padding > Screen.width * (scaler.referenceResolution.x / Screen.width))
        {
            Debug.Log("right");
            tooltip.anchoredPosition = new Vector2(Screen.width * (scaler.referenceResolution.x / Screen.width) - Size.x - padding, tooltip.anchoredPosition.y);
        }
        Debug.Log("Bot Adjust: " + (tooltip.anchoredPosition.y - tooltip.sizeDelta.y - padding) + " vs " + (padding + tooltip.sizeDelta.y));
        Debug.Log("tooltip.sizeDelta.y: " + tooltip.sizeDelta.y);
        // Keeps y at least padding plus the tooltip height, so 230 for a 200-high tooltip. Because
        // it runs last, it wins over the top clamp when both apply.
        if (tooltip.anchoredPosition.y < padding + Size.y)
        {
            Debug.Log("Bot Adjust: " + (tooltip.anchoredPosition.y - tooltip.sizeDelta.y - padding) + " vs " + (padding + tooltip.sizeDelta.y));
            tooltip.anchoredPosition = new Vector2(tooltip.anchoredPosition.x,padding + Size.y);
        }
    }
}
