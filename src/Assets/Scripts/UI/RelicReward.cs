/*
 * Shows a relic's icon and shows or clears its tooltip on hover. InitRelicReward must be called
 * before any pointer event, because those events use Relic.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RelicReward : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public Relic Relic;
    public Image Icon;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void InitRelicReward(Relic ThisRelic)
    {
        // A null relic is only logged; execution continues to the next lines.
        if (ThisRelic == null) Debug.LogError("RELIC IS Not SETUP!!!!");
        Relic = ThisRelic;
        Icon.sprite = Relic.GetItemIcon();
    }
    /// <summary>
    /// Implemented explicitly, so it can only be called through IPointerEnterHandler, as the
    /// EventSystem does.
    /// </summary>
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        Relic.DisplayTooltip();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Relic.ClearTooltip();
    }
}
