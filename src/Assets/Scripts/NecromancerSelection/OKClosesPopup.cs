using UnityEngine;

public class OKClosesPopup : MonoBehaviour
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
    /// Deactivates only the object this component sits on.
    /// </summary>
    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }

}
