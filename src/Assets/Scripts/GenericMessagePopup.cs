/*
 * Message popup: InitPopup writes the text shown, and ClosePopup hides the object rather than
 * destroying it.
 */
using TMPro;
using UnityEngine;

public class GenericMessagePopup : MonoBehaviour
{
    public TextMeshProUGUI textMeshProUGUI;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitPopup(string Message)
    {
        this.textMeshProUGUI.text = Message;
    }

    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }
}
