using MEC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NewRelicPopup : MonoBehaviour
{

    public TextMeshProUGUI RelicNameText;
    public TextMeshProUGUI RelicDescriptionText;
    public Image RelicIconImage;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Takes text and a sprite that are already resolved; no localization lookup happens here.
    /// Closing only deactivates, so InitPopup can reuse it.
    /// </summary>
    public void InitPopup(string RelicName, Sprite RelicIcon, string RelicDescription)
    {
        RelicNameText.text = RelicName;
        RelicIconImage.sprite = RelicIcon;
        RelicDescriptionText.text = RelicDescription;
    }

    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }

}
