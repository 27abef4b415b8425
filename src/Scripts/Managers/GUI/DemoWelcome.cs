using UnityEngine;

public class DemoWelcome : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OKButton()
    {
        // The panel is hidden, not destroyed, so it can be shown again later.
        gameObject.SetActive(false);
    }
}
