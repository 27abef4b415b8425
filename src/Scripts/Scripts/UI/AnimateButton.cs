using UnityEngine;
using UnityEngine.EventSystems;

public class AnimateButton : MonoBehaviour , IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
       
        // Fires for any pointer button, since eventData.button is not checked.
        LabController.Instance.RaiseOrBreakZombie();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
   
    }
    public void OnPointerExit(PointerEventData eventData)
    {

    }


    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
