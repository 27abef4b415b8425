/*
 * Clickable scene object that sends the game through GameManager to the location set in the
 * inspector when clicked, and logs when the pointer enters.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GoToLocation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public GameLocation location;

    public void OnPointerClick(PointerEventData eventData)
    {
        GameManager.Instance.TransitionToGameLocation(location);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Mouse Entered");
    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
