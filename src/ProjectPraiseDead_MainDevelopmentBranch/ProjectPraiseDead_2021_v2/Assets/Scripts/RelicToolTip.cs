using UnityEngine;
using TMPro;

public class RelicToolTip : MonoBehaviour
{
    public GameObject ToolTip;

    public TextMeshProUGUI RelicNameText;
    public TextMeshProUGUI RelicDescriptionText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitRelicToolTip(Relic ThisRelic)
    {
        ToolTip.SetActive(true);

        // Input.mousePosition is in screen pixels, so it matches the cursor directly on a Screen
        // Space Overlay canvas.
        ToolTip.transform.position = Input.mousePosition;

        RelicNameText.text = ThisRelic.GetRelicName();
        RelicDescriptionText.text = ThisRelic.GetRelicDescription();
    }
    
}
