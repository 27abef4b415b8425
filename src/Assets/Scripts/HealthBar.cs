using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Image BGLayer;
    public Image FGLayer;
    public TextMeshProUGUI HealthNumber;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateHealthNumbers(float Current, float max)
    {
        // Current is shown with one decimal and max as-is, e.g. 12.345 and 50 give "12.3/50".
        HealthNumber.text = Current.ToString("F1") + "/" + max.ToString();
    }

    public void UpdateHealthBar(float Precent)
    {
        // Precent is a fraction of the background width and is not clamped. For example, 0.25 on a
        // 200-wide bar gives 50.
        FGLayer.rectTransform.sizeDelta = new Vector2(BGLayer.rectTransform.rect.width * Precent, FGLayer.rectTransform.sizeDelta.y);
    }
}
