/*
 * Fills in and places the hover panel for a body part. InitTooltipForPart writes the localized
 * name and shows a row for each nonzero stat, hiding the others. It then colours the name strip by
 * rarity, moves the panel to the mouse and clamps it inside the canvas with
 * NewNew_PositionTooltip. The layout is rebuilt before sizes are read, so the clamp uses the
 * height left after rows are hidden. PositionTooltip is a second clamping routine that converts
 * position and size by the canvas-to-reference ratio.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;

public class PartToolTip : MonoBehaviour
{
    /// <summary>
    /// This is the panel that gets switched on and off; Part.ClearTooltip turns it off.
    /// </summary>
    public GameObject ToolTip;
    public GameObject GroupHolder;
    public Image NameBG;

    //--------- Text Fields ---------- //
    public TextMeshProUGUI NameText;
    /// <summary>
    /// Each stat text sits inside a row object. That parent is what gets toggled, so the row and
    /// its label disappear together.
    /// </summary>
    public TextMeshProUGUI StrengthText;
    public TextMeshProUGUI DexterityText;
    public TextMeshProUGUI ConstitutionText;
    public TextMeshProUGUI EnduranceText;
    public TextMeshProUGUI LuckText;
    public TextMeshProUGUI RegenText;
    public TextMeshProUGUI ArmorText;
    public TextMeshProUGUI SpikeText;
    public TextMeshProUGUI LifestealText;
    public TextMeshProUGUI CritMultiText;
    // Start is called before the first frame update

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitTooltipForPart(Part ThisPart)
    {
        //Set Texts
        NameText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisPart.Name).Value;
        // Only a nonzero stat gets its row. The same pattern repeats for every stat below.
        if (ThisPart.TotalAttributeStats.Strength != 0)
        {
            StrengthText.transform.parent.gameObject.SetActive(true);
            StrengthText.text = "+" + ThisPart.TotalAttributeStats.Strength.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Strength").Value;
        }
        else
        {
            StrengthText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.Dexterity != 0)
        {
            DexterityText.transform.parent.gameObject.SetActive(true);
            DexterityText.text = "+" + ThisPart.TotalAttributeStats.Dexterity.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Dexterity").Value;
        }
        else
        {
            DexterityText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.Constitution != 0)
        {
            ConstitutionText.transform.parent.gameObject.SetActive(true);
            ConstitutionText.text = "+" + ThisPart.TotalAttributeStats.Constitution.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Constitution").Value;
        }
        else
        {
            ConstitutionText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.Endurance != 0)
        {
            EnduranceText.transform.parent.gameObject.SetActive(true);
            EnduranceText.text = "+" + ThisPart.TotalAttributeStats.Endurance.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Endurance").Value;
        }
        else
        {
            EnduranceText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.Luck != 0)
        {
            LuckText.transform.parent.gameObject.SetActive(true);
            LuckText.text = "+" + ThisPart.TotalAttributeStats.Luck.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Luck").Value;
        }
        else
        {
            LuckText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.Regeneration != 0)
        {
            RegenText.transform.parent.gameObject.SetActive(true);
            RegenText.text = "+" + ThisPart.TotalAttributeStats.Regeneration.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Regen").Value;
        }
        else
        {
            RegenText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.Armor != 0)
        {
            ArmorText.transform.parent.gameObject.SetActive(true);
            // Armor is shown with two decimals, so 1.5 appears as "+1.50".
            ArmorText.text = "+" + ThisPart.TotalAttributeStats.Armor.ToString("F2") + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Armor").Value;
        }
        else
        {
            ArmorText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.SpikeDamage != 0)
        {
            SpikeText.transform.parent.gameObject.SetActive(true);
            SpikeText.text = "+" + ThisPart.TotalAttributeStats.SpikeDamage.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Spike").Value;
        }
        else
        {
            SpikeText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.LifeSteal != 0)
        {
            LifestealText.transform.parent.gameObject.SetActive(true);
            // LifeSteal is held as a fraction and shown as a percent, so 0.05 becomes "+5.00%".
            LifestealText.text = "+" + (ThisPart.TotalAttributeStats.LifeSteal * 100f).ToString("F2") + "% " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_LifestealText").Value;
        }
        else
        {
            LifestealText.transform.parent.gameObject.SetActive(false);
        }

        if (ThisPart.TotalAttributeStats.CritMulti != 0)
        {
            CritMultiText.transform.parent.gameObject.SetActive(true);
            CritMultiText.text = "+" + ThisPart.TotalAttributeStats.CritMulti.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_CritMulti").Value;
        }
        else
        {
            CritMultiText.transform.parent.gameObject.SetActive(false);
        }

        NameBG.color = GameManager.Instance.GetColorForRarity(ThisPart.Rarity);
        // The panel is activated and placed at the cursor first, so the clamp starts from the
        // mouse position.
        ToolTip.SetActive(true);
        ToolTip.transform.position = Input.mousePosition;

        NewNew_PositionTooltip(ToolTip.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(ToolTip.GetComponent<RectTransform>());
    }
    public void NewNew_PositionTooltip(RectTransform tooltip)
    {
        // This rebuild comes first so that rect.size reflects only the rows just switched on.
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);
        Vector2 position = tooltip.anchoredPosition;
        Vector2 size = tooltip.rect.size;
        Canvas canvas = tooltip.GetComponentInParent<Canvas>();
        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();
        float padding = 10f;
        Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
        float finalX = position.x;
        float finalY = position.y;
        // Half the extra canvas width beyond the reference resolution is removed from the right
        // limit. For example, a canvas 2133 wide with a reference of 1920 gives 106.5. A panel 400
        // wide is then pushed back to at most 2133−400−10−106.5 = 1616.5.
        float xOffset = (canvasSize.x - scaler.referenceResolution.x) / 2f;

        // Check X position
        if (finalX < padding)
        {
            // The left check runs before the right one, so a panel wider than the space ends up at
            // the right limit.
            finalX = padding;
        }


        // Check X position
        if (finalX + size.x > canvasSize.x - xOffset - padding)
        {
            finalX = canvasSize.x - size.x - padding - xOffset;
        }

        // Check Y position
        if (finalY + size.y > canvasSize.y - padding)
        {
            // The top check runs before the bottom one, so a panel taller than the canvas ends up
            // at padding from the bottom.
            finalY = canvasSize.y - size.y - padding;
        }

        // Check Y position
        if (finalY < padding)
        {
            finalY = padding;
        }

        tooltip.anchoredPosition = new Vector2(finalX, finalY);
    }

    public void PositionTooltip(RectTransform tooltip)
    {
        // Both the group holder and the panel are rebuilt so the measured size includes their
        // current content.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GroupHolder.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);
        Canvas canvas = tooltip.GetComponentInParent<Canvas>();
        RectTransform canvasRect = canvas.GetComponent<RectTransform>();
        CanvasScaler scaler = canvas.GetComponent<CanvasScaler>();

        Vector2 position = tooltip.anchoredPosition;
        Vector2 size = tooltip.rect.size;

        Debug.Log(size);
        // This is the ratio of canvas size to reference resolution per axis. A 2133×1200 canvas
        // with a 1920×1080 reference gives about 1.11 on each axis.
        Vector2 scaleFactor = new Vector2(
        canvasRect.sizeDelta.x / scaler.referenceResolution.x,
        canvasRect.sizeDelta.y / scaler.referenceResolution.y
        );
        position /= scaleFactor;
        size /= scaleFactor;
        // Here pivot holds the panel's lower-left corner: the position minus the size times the
        // pivot fractions. With x at 100, a width of 300 and a pivot x of 0.5, it is −50, so the
        // panel is then shifted right by 50.
        Vector2 pivot = position - size * tooltip.pivot;

        // Check X position
        if (pivot.x < 0)
        {
            Debug.Log("a1");
            position.x -= pivot.x;
        }
        else if (pivot.x + size.x > canvasRect.sizeDelta.x)
        {
            Debug.Log("a2");
            // Shifts the panel left by the amount its right edge passes the canvas width.
            position.x -= pivot.x + size.x - canvasRect.sizeDelta.x;
        }

        // Check Y position
        if (pivot.y > canvasRect.sizeDelta.y)
        {
            Debug.Log("a3");
            position.y -= pivot.y - canvasRect.sizeDelta.y;
        }
        else if (pivot.y - size.y < 0)
        {
            Debug.Log("a4");
        }

        // Multiplies back by the scale factor before assigning the position.
        tooltip.anchoredPosition = position * scaleFactor;
    }
}
