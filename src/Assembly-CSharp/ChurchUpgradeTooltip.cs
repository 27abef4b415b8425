using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;

/// <summary>
/// Shows the next church upgrade cost in the shared "TextToolTip" object while the pointer is over
/// this element.
/// </summary>
public class ChurchUpgradeTooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameObject tooltipGameObject;
    private TextToolTip tooltip;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only matches active objects by name. If it finds nothing, hovering does
        // nothing.
        tooltipGameObject = GameObject.Find("TextToolTip");
        if (tooltipGameObject != null)
        {
            tooltip = tooltipGameObject.GetComponent<TextToolTip>();
            tooltip.background.gameObject.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (tooltip != null)
        {
            tooltip.background.gameObject.SetActive(true);
            // The text is P1 + " " + cost + " " + P2. With RitualLevel below 5 and
            // ShopUpgradeLevel 1, the cost shown is 50.
            tooltip.SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Church_Tooltip_Upgrade_P1").Value + " " + DataManager.Instance.GetNextChurchShopUpgradeCost() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Church_Tooltip_Upgrade_P2").Value, GetScreenPosition(this.gameObject.GetComponent<RectTransform>()), false);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (tooltipGameObject != null)
        {
            tooltip.background.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the pivot in screen pixels for all three render modes, or Vector2.zero when there is
    /// no Canvas. GetComponentInParent gives the nearest Canvas upward.
    /// </summary>
    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        // Get the root Canvas
        Canvas rootCanvas = rectTransform.GetComponentInParent<Canvas>();

        // If there's no Canvas, return an error or a default position
        if (rootCanvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            return Vector2.zero;
        }

        // Check the render mode of the root Canvas
        if (rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // If in Screen Space - Overlay, the Canvas position itself is in screen space
            return rectTransform.position;
        }
        else if (rootCanvas.renderMode == RenderMode.WorldSpace)
        {
            // If in World Space, calculate position using the RectTransform's position and the main camera
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else
        {
            // If in Screen Space - Camera, use the Canvas's camera
            return RectTransformUtility.WorldToScreenPoint(rootCanvas.worldCamera, rectTransform.position);
        }
    }
}
