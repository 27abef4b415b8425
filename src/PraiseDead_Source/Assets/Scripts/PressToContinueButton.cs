using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Each enter or exit starts a new tween from the current scale, so quick hovers blend rather than
/// snap.
/// </summary>
public class PressToContinueButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// Multiplier applied to the resting scale: 1.2 turns a scale of 1 into 1.2.
    /// </summary>
    [SerializeField] private float scaleUpValue = 1.2f; // The scale value when hovering (slightly scaled up).
    [SerializeField] private float scaleDuration = 0.3f; // Duration of the scaling animation in seconds.
    /// <summary>
    /// The scene must be included in the build for SceneManager.LoadScene to find it.
    /// </summary>
    [SerializeField] private string sceneToLoad = "MainMenu"; // Scene to load when the button is clicked.

    private Vector3 originalScale; // The original scale of the button.

    /// <summary>
    /// Captured once, so repeated hovers scale from the resting size instead of compounding.
    /// </summary>
    private void Start()
    {
        // Store the original scale of the button.
        originalScale = transform.localScale;
    }

    /// <summary>
    /// Any key continues, regardless of where the pointer is.
    /// </summary>
    private void Update()
    {
        // Check for any key being pressed to load the specified scene.
        if (Input.anyKeyDown)
            SceneManager.LoadScene(sceneToLoad);
    }

    // Called when the pointer enters the button's RectTransform (the area of the button).
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Animate the scaling up of the button using DOTween with easing.
        transform.DOScale(originalScale * scaleUpValue, scaleDuration).SetEase(Ease.OutBack);
    }

    // Called when the pointer exits the button's RectTransform (the area of the button).
    public void OnPointerExit(PointerEventData eventData)
    {
        // Animate the scaling back to the original scale using DOTween with easing.
        transform.DOScale(originalScale, scaleDuration).SetEase(Ease.OutBack);
    }

    // Called when the button is clicked.
    public void OnPointerClick(PointerEventData eventData)
    {
        // Load the specified scene.
        SceneManager.LoadScene(sceneToLoad);
    }
}
