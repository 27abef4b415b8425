/*
 * Town building hover handler: when the mouse enters, it highlights this object's location through
 * TownManager unless the options menu, escape menu or event panel is showing; when the mouse
 * leaves, it clears every rollover.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Highlight : MonoBehaviour
{
    public GameLocation ThisLocation;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnMouseEnter()
    {
        if (OptionsMenuController.Instance.Menu.activeSelf == false && OptionsMenuController.Instance.Escape.activeSelf == false && EventController.Instance.EventPanel.activeSelf == false)
        {
            HighlightThis();
        }
       
    }
    public void OnMouseExit()
    {
        TownManager.Instance.TurnOffAllRollovers();
    }

    public void HighlightThis()
    {
        TownManager.Instance.HighlightLocation(ThisLocation);
    }
}
