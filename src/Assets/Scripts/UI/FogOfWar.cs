using UnityEngine;
using UnityEngine.UI;

public class FogOfWar : MonoBehaviour
{
    [SerializeField] private Image fogImage;
    [SerializeField] private float clearRadius = 30f;

    private Canvas canvas;
    private Vector2 referenceResolution;
    private Texture2D fogTexture;
    private Color[] fogColors;

    // Start is called before the first frame update
    void Start()
    {
        // A parent Canvas with a CanvasScaler is required. The texture has one pixel per
        // reference-resolution unit.
        fogImage.enabled = true;
        canvas = GetComponentInParent<Canvas>();
        referenceResolution = canvas.GetComponent<CanvasScaler>().referenceResolution;
        fogTexture = new Texture2D((int)referenceResolution.x, (int)referenceResolution.y);
        // Point filtering keeps the cleared circles hard-edged when the texture is stretched to
        // the screen.
        fogTexture.filterMode = FilterMode.Point;

        fogColors = new Color[fogTexture.width * fogTexture.height];
        for (int i = 0; i < fogColors.Length; i++)
        {
            fogColors[i] = Color.black; // Start with all black
        }
        fogTexture.SetPixels(fogColors);
        fogTexture.Apply();

        fogImage.sprite = Sprite.Create(fogTexture, new Rect(0, 0, fogTexture.width, fogTexture.height), new Vector2(0.5f, 0.5f));
    }

    public void ShowFogAtLocation(Vector2 ThisLocation)
    {
        // Convert the world position to screen position
        Vector2 screenPoint = Camera.main.WorldToScreenPoint(ThisLocation);

        // Scale the screen position to match the reference resolution
        Vector2 scaledScreenPoint = new Vector2(screenPoint.x / Screen.width * referenceResolution.x, screenPoint.y / Screen.height * referenceResolution.y);

        // Screen pixels are scaled to reference units. With a 1920x1080 screen and a 960x540
        // reference, (960,540) becomes (480,270).
        int centerX = Mathf.RoundToInt(scaledScreenPoint.x);
        int centerY = Mathf.RoundToInt(scaledScreenPoint.y);

        // Compute bounding box to limit the loop
        int minX = Mathf.Clamp(centerX - (int)clearRadius, 0, fogTexture.width);
        int minY = Mathf.Clamp(centerY - (int)clearRadius, 0, fogTexture.height);
        // The bounds are clamped to the texture size and the loops use an exclusive upper bound,
        // so index never leaves fogColors.
        int maxX = Mathf.Clamp(centerX + (int)clearRadius, 0, fogTexture.width);
        int maxY = Mathf.Clamp(centerY + (int)clearRadius, 0, fogTexture.height);

        // Loop over the direct area to clear the fog
        for (int x = minX; x < maxX; x++)
        {
            for (int y = minY; y < maxY; y++)
            {
                if (Vector2.Distance(scaledScreenPoint, new Vector2(x, y)) <= clearRadius)
                {
                    // SetPixels reads the array row by row from the bottom-left, which matches x +
                    // y * width.
                    int index = x + y * fogTexture.width;
                    fogColors[index] = Color.clear;
                }
            }
        }

        // Apply the changes to the texture
        fogTexture.SetPixels(fogColors);
        // fogColors is the lasting fog state. Cleared pixels are never re-fogged, and the whole
        // array is uploaded on every call.
        fogTexture.Apply();
    }
}
