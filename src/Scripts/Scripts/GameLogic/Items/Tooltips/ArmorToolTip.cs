/*
 * Fills in and shows a tooltip panel for an armor item. It looks up localized strings, always adds
 * the armor value, and adds spike damage, attack speed and damage reduction only when they differ
 * from their neutral values. It then rebuilds the layout so the panel's size matches the new text.
 * Last, NewNew_PositionTooltip clamps the panel inside the canvas, and it relies on that fresh
 * size.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.EventSystems;

public class ArmorToolTip : MonoBehaviour
{
    public Image background;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI DescriptionText;
    public TextMeshProUGUI FlavorText;
    /// <summary>
    /// The item must implement IArmor, because each cast throws InvalidCastException otherwise. The
    /// panel first jumps to the mouse position and is clamped afterwards.
    /// </summary>
    public void InitTooltipForArmor(IItem ThisArmor)
    {
        background.gameObject.SetActive(true);
        background.gameObject.transform.position = Input.mousePosition;
        NameText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(((IArmor)ThisArmor).ArmorName).Value;
        DescriptionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(((IArmor)ThisArmor).ArmorDescription).Value;
        // The armor line is always appended. "<br>" is the TextMeshPro rich-text line break.
        DescriptionText.text = DescriptionText.text + "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_Armor").Value + " " + ((IArmor)ThisArmor).Armor.ToString();

        if (((IArmor)ThisArmor).SpikeDamage!=0)
        {
            DescriptionText.text = DescriptionText.text + "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Armor_SpikeDamage").Value + ": " + ((IArmor)ThisArmor).SpikeDamage.ToString();
        }

        if (((IArmor)ThisArmor).SpeedAmount != 1)
        {
            DescriptionText.text = DescriptionText.text + "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Armor_AttackSpeed").Value + ": ";
            // SpeedAmount is a multiplier where 1 means no change. For example, 1.5 becomes 0.5
            // and shows "+50%", while 0.5 becomes -0.5 and shows "-50%". Negative numbers already
            // carry their sign, so only positive ones get a "+".
            float SpeedAmount = ((IArmor)ThisArmor).SpeedAmount - 1;

            if (SpeedAmount < 0)
            {
                DescriptionText.text = DescriptionText.text + (SpeedAmount * 100).ToString() + "%";
            }
            if (SpeedAmount > 0)
            {
                DescriptionText.text = DescriptionText.text + "+" + (SpeedAmount * 100).ToString() + "%";
            }

           
        }
        // DamageReduction is a fraction shown as a percentage, so 0.25 is shown as 25%.
        if (((IArmor)ThisArmor).DamageReduction != 0)
        {
            DescriptionText.text = DescriptionText.text + "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_DR").Value + ": " + (((IArmor)ThisArmor).DamageReduction * 100).ToString()+"%";
        }
        FlavorText.gameObject.SetActive(false);

        // Rebuilding here makes rect.size reflect the new text, which the positioning step reads.
        LayoutRebuilder.ForceRebuildLayoutImmediate(background.rectTransform);
        Canvas.ForceUpdateCanvases();

        background.gameObject.SetActive(false);
        background.gameObject.SetActive(true);

        NewNew_PositionTooltip(background.rectTransform);
    }
    /// <summary>
    /// Clamps anchoredPosition so the panel stays at least padding units inside the canvas. The
    /// checks treat the position as an offset from the lower-left corner in canvas units. A parent
    /// Canvas and CanvasScaler must exist, since both are dereferenced.
    /// </summary>
    public void NewNew_PositionTooltip(RectTransform tooltip)
    {

        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);


        // Tooltip position within the rect
        Vector2 pos = tooltip.anchoredPosition;
        // Tooltip bounds
        Vector2 bounds = tooltip.rect.size;
        // Parent canvas
        Canvas canvas = tooltip.GetComponentInParent<Canvas>();
        // Parent scaler
        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();


        float padding = 10f;
        // Canvas size
        Vector2 CanvasSize = canvas.GetComponent<RectTransform>().sizeDelta;

        float xPos = pos.x;
        float yPos = pos.y;


        // Half of the canvas width beyond the reference width. For example, a canvas 2000 wide
        // with a 1920 reference gives 40, so the right limit is 2000 - 40 - 10 = 1950.
        float leftSpace = (CanvasSize.x - scaler.referenceResolution.x) / 2;
        Debug.Log(CanvasSize.ToString() + "  " + pos.ToString());
        if (xPos < padding)
        {
            xPos = padding;
        }
        Debug.Log(leftSpace.ToString()+  " + " + xPos.ToString()+" + "+ bounds.x.ToString()+ " vs " +(leftSpace+ scaler.referenceResolution.x - padding).ToString());
        // Fix for overflow right
        if (xPos + bounds.x > (CanvasSize.x-leftSpace-padding))
        {
            Debug.Log("adjust from right");
            // Puts the right edge exactly on that limit. With bounds.x at 300, xPos becomes 2000 -
            // 300 - 10 - 40 = 1650. This runs after the left clamp, so it wins for a panel that is
            // too wide.
            xPos = CanvasSize.x - bounds.x - padding- leftSpace;
        }
        if (yPos + bounds.y > (CanvasSize.y-padding))
        { // Fix for overflow top
            yPos = CanvasSize.y - bounds.y-padding;
        }
         // The bottom is clamped after the top, so a panel taller than the canvas keeps its bottom
         // at padding.
         if (yPos < padding)
         {

             // Fix for overflow bottom
             yPos = padding;
         }

        tooltip.anchoredPosition = new Vector2(xPos, yPos);

    }


}
