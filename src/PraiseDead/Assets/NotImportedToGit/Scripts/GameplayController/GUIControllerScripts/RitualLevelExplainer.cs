/*
 * Shows a ritual-level tooltip while the pointer is over this UI element. OnPointerEnter turns on
 * the shared scene tooltip named TextToolTip, widens it and gives it the text from CreateTooltip
 * at the screen point from GetScreenPosition. OnPointerExit narrows it again and hides its
 * background. CreateTooltip reads the current level from NecromancerSelection.Instance and joins
 * entries from the PraiseDead_Localization string table.
 */
using TooltipSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;

public class RitualLevelExplainer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Each line finds the tooltip by name again. GameObject.Find only sees active objects, so
        // the TextToolTip object itself must stay active even while its background is hidden.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(true);
        // Width is 200 while hovering; OnPointerExit sets it back to 120.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().MaxWidth = 200;
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(CreateTooltip(), GetScreenPosition(gameObject.GetComponent<RectTransform>()), false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().MaxWidth = 120;
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    /// <summary>
    /// Converts the element's position to screen pixels, choosing the conversion by the parent
    /// canvas's render mode. With no canvas it logs an error and returns Vector2.zero.
    /// </summary>
    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();

        if (canvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            return Vector2.zero;
        }

        // Handle different Render Modes
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // On an overlay canvas a RectTransform's world position is already in screen pixels,
            // so no camera is needed.
            return rectTransform.position;
        }
        else if (canvas.renderMode == RenderMode.WorldSpace)
        {
            // For World Space mode, the screen position is calculated using the main camera
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else // Screen Space Camera
        {
            // For Screen Space Camera canvas, the screen position is calculated using the canvas camera
            return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
        }
    }

    /// <summary>
    /// Builds the text cumulatively. The checks are separate ifs, not else-ifs, so every level from
    /// 1 up to the current one adds its own entry: a dash before the first, and a newline plus dash
    /// before each later one. Level 3 gives entries 1, 2 and 3. Levels above 9 still stop at entry
    /// 9, and a negative level yields an empty string.
    /// </summary>
    public string CreateTooltip()
    {
        string TooltipText = "";
        // Level 0 gets its own entry with no dash, and no later check passes, so it appears alone.
        if (NecromancerSelection.Instance.RitualLevel == 0)
        {
            TooltipText += LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 0.ToString()).Value;
        }
        
        if (NecromancerSelection.Instance.RitualLevel >= 1)
        {
            TooltipText += "- " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 1.ToString()).Value;
        }
        
        if (NecromancerSelection.Instance.RitualLevel >= 2)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 2.ToString()).Value;
        }

        if (NecromancerSelection.Instance.RitualLevel >= 3)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 3.ToString()).Value;
        }

        if (NecromancerSelection.Instance.RitualLevel >= 4)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 4.ToString()).Value;
        }

        if (NecromancerSelection.Instance.RitualLevel >= 5)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 5.ToString()).Value;
        }

        if (NecromancerSelection.Instance.RitualLevel >= 6)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 6.ToString()).Value;
        }
        
        if (NecromancerSelection.Instance.RitualLevel >= 7)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 7.ToString()).Value;
        }
        
        if (NecromancerSelection.Instance.RitualLevel >= 8)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 8.ToString()).Value;
        }

        if (NecromancerSelection.Instance.RitualLevel >= 9)
        {
            TooltipText += "\n - " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization")
                .GetEntry("RitualLevel_" + 9.ToString()).Value;
        }

        TooltipText = TooltipText ?? ""; // Ensure no null value

        return TooltipText;
    }
}
