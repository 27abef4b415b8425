/*
 * Hover tooltip for the relic bear. Start finds the scene object named TextToolTip and hides its
 * background. Pointer enter shows the background with the price of the next bear purchase, and
 * pointer exit hides it. If no such object exists, the tooltip stays null and hovering shows
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RelicBearToolTip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameObject tooltipGameObject;
    private TextToolTip tooltip;
    
    private void Start()
    {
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
            // The price is read on every enter, so the text tracks the current purchase cost.
            tooltip.SetTooltipText("Purchase a random relic from the bear?\nCost:" + DataManager.Instance.GetNextRelicBearPurchase().ToString() + " Gold.", gameObject.transform.position, false);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (tooltipGameObject != null)
        {
            tooltip.background.gameObject.SetActive(false);
        }
    }
}
