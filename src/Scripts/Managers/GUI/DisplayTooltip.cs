using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;

public class DisplayTooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string LocalizationID;
    public GameObject tooltipGameObject; 
    private TextToolTip tooltip;
    public bool DisplayOnLeft;
    private void Start()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The shared tooltip is found by name on every hover, so the scene needs an object named
        // TextToolTip.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(true);
        // Text comes from the PraiseDead_Localization table by LocalizationID, anchored at this
        // element's screen position.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(LocalizationID).Value, GetScreenPosition(gameObject.GetComponent<RectTransform>()), DisplayOnLeft);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
       GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns a pixel position for every canvas render mode. With no parent Canvas it logs an
    /// error and returns Vector2.zero.
    /// </summary>
    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();
        
        if(canvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            return Vector2.zero;
        }

        if(canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // If the canvas is in screen space overlay mode, we can directly get its screen position.
            return rectTransform.position;
        }
        else if(canvas.renderMode == RenderMode.WorldSpace)
        {
            // If the canvas is in world space mode, we need to convert its world position to a screen position using the main camera.
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else
        {
            // For screen space camera mode, we can use the camera associated with the canvas to get the screen position.
            return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
        }
    }    
}
