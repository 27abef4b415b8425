/*
 * Shows a weapon tooltip at the mouse pointer and clamps it inside the canvas. The tooltip holds
 * the weapon's localized name and description, attack speed, damage multiplier and, when nonzero,
 * life steal. InitTooltipForWeapon fills the text and rebuilds the layout first, so
 * NewNew_PositionTooltip measures the final size.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;
public class WeaponToolTip : MonoBehaviour
{

    public Image background;
    public TextMeshProUGUI NameText;
    public TextMeshProUGUI DescriptionText;
    public TextMeshProUGUI FlavorText;
    /// <summary>
    /// The item must also implement IWeapon, because each cast to IWeapon throws otherwise.
    /// </summary>
    public void InitTooltipForWeapon(IItem ThisWeapon)
    {
        background.gameObject.SetActive(true);
        background.gameObject.transform.position = Input.mousePosition;
        
        // WeaponName and WeaponDescription are used as localization keys, not as display text.
        NameText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(((IWeapon)ThisWeapon).WeaponName).Value;
        DescriptionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(((IWeapon)ThisWeapon).WeaponDescription).Value;

        // Stats are appended as new lines through the <br> tag with two decimals, so 1.5 shows as
        // 1.50.
        DescriptionText.text += "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Weapon_AttacksPerSecond").Value + " " + ((IWeapon)ThisWeapon).AttacksPerSecond.ToString("F2");
        DescriptionText.text += "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Weapon_DamageMultiplier").Value + " " + ((IWeapon)ThisWeapon).DamageMultiplier.ToString("F2");

        // Life steal is treated as a fraction, so 0.5 is shown as 50%.
        if (((IWeapon)ThisWeapon).LifeSteal != 0)
        {
            DescriptionText.text += "<br>" + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stats_LifestealText").Value + ": " + (((IWeapon)ThisWeapon).LifeSteal * 100).ToString() + "%";
        }

        // The flavor line is hidden for weapons.
        FlavorText.gameObject.SetActive(false);
        // Rebuilding the layout and canvases here makes the panel's rect size reflect the new text
        // before it is measured for positioning.
        LayoutRebuilder.ForceRebuildLayoutImmediate(background.rectTransform);
        Canvas.ForceUpdateCanvases();
        background.gameObject.SetActive(false);
        background.gameObject.SetActive(true);
        NewNew_PositionTooltip(background.rectTransform);
    }
    public void NewNew_PositionTooltip(RectTransform tooltip)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);
        // Clamping compares anchoredPosition against the canvas sizeDelta and keeps a 10-unit
        // margin.
        Vector2 originalPos = tooltip.anchoredPosition;
        Vector2 tooltipSize = tooltip.rect.size;
        Canvas canvas = tooltip.GetComponentInParent<Canvas>();
        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();
        float edgeOffset = 10f;


        Vector2 currentCanvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
        float x = originalPos.x;
        float y = originalPos.y;
        // xOffset is half the width by which the canvas exceeds the CanvasScaler reference width,
        // and it moves the right limit inward. For a 2560-wide canvas with a 1920 reference,
        // xOffset is 320, so a 400-wide tooltip at x 2000 is pulled back to 2560 - 400 - 10 - 320
        // = 1830.
        float xOffset = (currentCanvasSize.x - scaler.referenceResolution.x) / 2f;
        Debug.Log(currentCanvasSize.ToString() + "  " + originalPos.ToString());


        // The left clamp runs before the right one, so a tooltip wider than the allowed space ends
        // at the right limit.
        if (x < edgeOffset)
        {
            x = edgeOffset;
        }
        Debug.Log( xOffset.ToString() + " + " + x.ToString() + " + " + tooltipSize.x.ToString() + " vs " + (xOffset + scaler.referenceResolution.x - edgeOffset).ToString());
        if (x + tooltipSize.x > currentCanvasSize.x - xOffset - edgeOffset)
        {
            Debug.Log("adjust from right");
            x = currentCanvasSize.x - tooltipSize.x - edgeOffset - xOffset;
        }
        // The top clamp runs before the bottom one, so a tooltip taller than the canvas ends at
        // the 10-unit bottom margin.
        if (y + tooltipSize.y > currentCanvasSize.y - edgeOffset)
        {
            y = currentCanvasSize.y - tooltipSize.y - edgeOffset;
        }
        if (y < edgeOffset)
        {
            y = edgeOffset;
        }

        tooltip.anchoredPosition = new Vector2(x, y);
    }
}
