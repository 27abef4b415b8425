using System.Collections;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Pans mainCamera along x only, from the keyboard and from a left-button drag, and keeps it within
/// [minX, maxX]. Shake moves this object's own transform, and the vignette effect pulses the
/// Vignette's smoothness.
/// </summary>
public class CameraController : MonoBehaviour
{
    public Camera mainCamera; // Your 2D camera
    public float speed = 5f; // Speed of camera movement
    public float shakeDuration = 0.5f; // Duration of camera shake
    public float shakeMagnitude = 0.7f; // Magnitude of camera shake
    public float minX; // Minimum x position the camera can move to
    public float maxX; // Maximum x position the camera can move to

    // Internal variables
    private Vector3 lastMousePos;
    private Vector3 originalPosition;
    private float currentShakeDuration;
    public PostProcessVolume postProcessVolume; // The volume that holds the post-processing effects
    private Vignette vignette;
    private float boostedIntensity; // The intensity of the vignette we want to set

    private float effectDuration = 0.5f; // The total duration of the effect

    private float originalIntensity; // The original intensity of the vignette
    private Coroutine vignetteCoroutine; // The running vignette effect, stopped alone so a shake runs on

    void Awake()
    {
    }
    void Start()
    {
        if (postProcessVolume.profile.TryGetSettings(out vignette))
        {
            originalIntensity = vignette.smoothness.value; // Save the original intensity
            // Only runs when the profile has a Vignette; otherwise vignette stays null and
            // TriggerVignetteEffect does nothing. For example, a smoothness of 0.4 dips to 0.3.
            boostedIntensity = originalIntensity - 0.10f; // Lower smoothness by 0.1
        }
    }
    // Update is called once per frame
    void Update()
    {
        HandleKeyboardInput();
        HandleMouseInput();
        // Clamping comes after both inputs, so neither can leave the camera out of bounds for a
        // frame. Mathf.Clamp assumes minX <= maxX.
        ClampCameraPosition();
    }

    // Handle keyboard input
    private void HandleKeyboardInput()
    {
        float moveDirection = 0f;
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            moveDirection = -1f;
        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            moveDirection = 1f;
        }
        // Unscaled time keeps keyboard panning working while Time.timeScale is 0. When both keys
        // are held, A wins over D.
        mainCamera.transform.Translate(Vector3.right * speed * moveDirection * Time.unscaledDeltaTime);
    }
    // Handle mouse input
    private void HandleMouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            // The camera moves opposite to the mouse, per frame and in pixels, not time: a
            // 100-pixel drag moves it 1 unit.
            Vector3 deltaPos = lastMousePos - Input.mousePosition;
            float adjustmentFactor = 0.01f;

            mainCamera.transform.Translate(deltaPos.x * adjustmentFactor, 0, 0);
            lastMousePos = Input.mousePosition;
        }
    }
    // Clamp camera position within bounds
    private void ClampCameraPosition()
    {
        float clampedX = Mathf.Clamp(mainCamera.transform.position.x, minX, maxX);
        mainCamera.transform.position = new Vector3(clampedX, mainCamera.transform.position.y, mainCamera.transform.position.z);
    }

    // Public method to trigger the shake. This can be called from any other script.
    public void TriggerShake()
    {
        bool Shaking = currentShakeDuration > 0f; // a running shake keeps its original position and goes on
        currentShakeDuration = shakeDuration;
        if (!Shaking) StartCoroutine(Shake());
    }

    // Coroutine to handle shaking logic
    IEnumerator Shake()
    {
        // Captured once per shake. If mainCamera is on this object, any pan made during a shake is
        // undone when the shake ends.
        originalPosition = transform.localPosition;

        while (currentShakeDuration > 0f)
        {
            transform.localPosition = originalPosition + Random.insideUnitSphere * shakeMagnitude;
            // Counts down in scaled time, so while Time.timeScale is 0 the shake does not advance.
            currentShakeDuration -= Time.deltaTime;
            yield return null;
        }

        transform.localPosition = originalPosition;
    }

    public void TriggerVignetteEffect()
    {
        if (vignette != null)
        {
            // A restart ramps again from originalIntensity, so smoothness can jump if a pulse was
            // mid-way.
            if (vignetteCoroutine != null) StopCoroutine(vignetteCoroutine);
            vignetteCoroutine = StartCoroutine(VignetteEffect());
        }
    }

    private IEnumerator VignetteEffect()
    {
        float time = 0f;

        // Transition to boosted intensity over half of the effectDuration
        while (time < effectDuration / 2f)
        {
            // Each half lasts effectDuration / 2, which is 0.25 s, for 0.5 s in all.
            vignette.smoothness.value = Mathf.Lerp(originalIntensity, boostedIntensity, time / (effectDuration / 2f));
            time += Time.deltaTime;
            yield return null;
        }

        vignette.smoothness.value = boostedIntensity; // Ensure it's set to the boosted intensity
        time = 0f;

        // Transition back to original intensity over the remaining half of effectDuration
        while (time < effectDuration / 2f)
        {
            vignette.smoothness.value = Mathf.Lerp(boostedIntensity, originalIntensity, time / (effectDuration / 2f));
            time += Time.deltaTime;
            yield return null;
        }

        vignette.smoothness.value = originalIntensity; // Ensure it's set back to the original intensity
    }
}
