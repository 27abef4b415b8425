/*
 * Shows a localized tooltip at this UI element's screen position while the pointer is over it, and
 * hides it when the pointer leaves. The text depends on player data: if demons are enraged or
 * forced enraged, the calm entry is shown; otherwise, a ritual level of 1 or more picks the
 * ritual-level enrage entry, and anything lower picks the plain enrage entry. The tooltip object
 * is found by the name "TextToolTip" on every event, so one object with that name must exist in
 * the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
public class EnrageDemonsTooltip : MonoBehaviour, IPointerEnterHandler,
IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {

        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(true);

        // Both enrage flags lead to the same calm text, so a forced rage reads the same as a
        // normal one.
        if(DataManager.Instance.PlayerData.DemonsAreEnraged || DataManager.Instance.PlayerData.DemonsForcedEnraged)
        {
            GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Calm").Value, GetScreenPosition(gameObject.GetComponent<RectTransform>()));
        }
        else
        {

            if(DataManager.Instance.PlayerData.RitualLevel >= 1)
            {
                GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Enrage_RitualLevel").Value, GetScreenPosition(gameObject.GetComponent<RectTransform>()));
            }
            else
            {
                GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Town_Tooltip_Enrage").Value, GetScreenPosition(gameObject.GetComponent<RectTransform>()));
            }
        }
        
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {

        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Converts the element's position to screen pixels based on the parent canvas's render mode.
    /// </summary>
    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();

        if (canvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            // With no canvas, the tooltip is placed at (0,0).
            return Vector2.zero;
        }

        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // In overlay mode a UI element's world position is already in screen pixels, so it is
            // returned unchanged.
            return rectTransform.position;
        }
        else if (canvas.renderMode == RenderMode.WorldSpace)
        {
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else
        {
            // Covers Screen Space Camera, which projects through the canvas's own camera instead
            // of Camera.main.
            return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
        }
    }

}
