using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;

/// <summary>
/// Shows the pentagram hint in the shared TextToolTip only while the pentagram inventory has no
/// slots. Leaving always hides it.
/// </summary>
public class PentagramTooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject tooltipGameObject; // Reference to the game object that will display the tooltip
    private TextToolTip tooltip; // Reference to the TextToolTip instance

    // Called when the mouse pointer enters the UI element
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Show the tooltip when the mouse enters
        if(LabController.Instance.PentagramInventory.AllInventorySlots.Count !=0){return;}

        // The tooltip is found by name on every hover, so a scene object named exactly
        // "TextToolTip" must exist. The background is enabled before the text and position are
        // set.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(true);
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lab_Pentagram_Tooltip").Value, GetScreenPosition(gameObject.GetComponent<RectTransform>()), false);
    }

    // Called when the mouse pointer exits the UI element
    public void OnPointerExit(PointerEventData eventData)
    {
        // This hides the shared background unconditionally, even when the pointer-enter handler
        // returned early.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
    }

    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();

        // Without a parent Canvas, the tooltip falls back to the screen origin.
        if (canvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            return Vector2.zero;
        }

        // An overlay canvas already places UI in screen pixels, so no camera conversion is needed.
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // Screen Space - Overlay: Position is the same in screen space
            return rectTransform.position;
        }
        else if (canvas.renderMode == RenderMode.WorldSpace)
        {
            // World Space: Use the main camera for conversion
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else
        {
            // Screen Space - Camera: Use the canvas camera to calculate screen position
            return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
        }
    }
}
