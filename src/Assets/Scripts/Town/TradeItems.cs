using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Receiving clicks needs an EventSystem in the scene and a raycaster that hits this object.
/// </summary>
public class TradeItems : MonoBehaviour, IPointerClickHandler
{

    public DemonologistManager.AttributeType ThisTradeType;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Each click makes one request for the configured attribute type.
        DemonologistManager.Instance.TradeItemsForAttribute(ThisTradeType);
    }
}
