using UnityEngine;

public class EndTownPhase : MonoBehaviour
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
    /// Unity sends OnMouseDown only when this object has a collider.
    /// </summary>
    private void OnMouseDown()
    {
        GameManager.Instance.EndCurrentPhase();
    }
}
