using UnityEngine;

public class LookOutTheGates : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Unity only sends OnMouseDown to an object with a collider.
    /// </summary>
    private void OnMouseDown()
    {
        // The gate preview toggles only while the options menu, the escape panel and the event
        // panel are all hidden.
        if (!OptionsMenuController.Instance.Menu.activeSelf && !OptionsMenuController.Instance.Escape.activeSelf && !EventController.Instance.EventPanel.activeSelf)
        {
            GUIController.Instance.GatePreview.SetActive(!GUIController.Instance.GatePreview.activeSelf);
        }
    }
}
