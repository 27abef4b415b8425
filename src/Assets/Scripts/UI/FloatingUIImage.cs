/*
 * Moves this object toward targetPosition each frame with Perlin-noise wobble in direction and
 * speed. When it gets within nearDistance, or lifeTime has passed, it pops, shrinks to zero with
 * DOTween and destroys itself. Call InitFloating before the first Update; otherwise it heads for
 * the default target, Vector3.zero.
 */
using DG.Tweening;
using UnityEngine;

public class FloatingUIImage : MonoBehaviour
{
    // Parameters for movement and noise
    [Header("Movement Settings")]
    public float speed = 1.0f;
    public float nearDistance = 0.1f;
    public float lifeTime = 1.5f;

    [Header("Noise Settings")]
    public float noiseScale = 1.0f;
    public float noiseMagnitude = 2.0f;

    [Header("Pop & Shrink Settings")]
    public float popScale = 1.5f;
    public float shrinkDuration = 1.0f;

    public Vector3 targetPosition;
    private bool isShrinking = false;
    private Vector2 noiseOffset;

    // Custom timer for the Perlin noise
    private float customTime;

    void Start()
    {
        InitializeNoiseOffset();
    }

    void Update()
    {
        // Advances even while shrinking; it drives both the noise and the lifetime check.
        customTime += Time.deltaTime;

        if (isShrinking) return;  // Don't update movement during the shrink

        MoveTowardsTarget();
        CheckForCompletion();
    }

    private void InitializeNoiseOffset()
    {
        // A random offset per instance means separate images sample different noise.
        noiseOffset = new Vector2(Random.Range(0f, 1000f), Random.Range(0f, 1000f));
    }

    private void MoveTowardsTarget()
    {
        Vector3 directionToTarget = (targetPosition - transform.position).normalized;
        Vector3 noiseDirection = GetNoiseDirection();

        // PerlinNoise mostly returns 0 to 1, so the factor is about 0.5 to 1.5. With speed 1, that
        // is roughly 0.5 to 1.5 units per second.
        float dynamicSpeed = speed * (Mathf.PerlinNoise(noiseOffset.x + customTime, noiseOffset.y) + 0.5f);

        // The sum is normalized, so noise only bends the heading and the step length stays
        // dynamicSpeed × deltaTime.
        transform.position += (directionToTarget + noiseDirection).normalized * dynamicSpeed * Time.deltaTime;
    }

    private Vector3 GetNoiseDirection()
    {
        // Subtracting 0.5 centres the noise on zero. With noiseMagnitude 2, each axis ranges about
        // -1 to 1; z stays 0, so movement stays in the plane.
        return new Vector3((Mathf.PerlinNoise(noiseOffset.x + transform.position.x * noiseScale, noiseOffset.y + customTime) - 0.5f) * noiseMagnitude,
                           (Mathf.PerlinNoise(noiseOffset.y + transform.position.y * noiseScale, noiseOffset.x + customTime) - 0.5f) * noiseMagnitude,
                           0);
    }

    private void CheckForCompletion()
    {
        // Whichever happens first ends the flight. With lifeTime 1.5, the object stops after 1.5
        // seconds even if it has not arrived.
        if (Vector3.Distance(transform.position, targetPosition) < nearDistance
            || customTime > lifeTime)
        {
               StartShrinkSequence();
        }
    }

    private void StartShrinkSequence()
    {
        // Set first so that Update stops moving the object and never starts a second shrink.
        isShrinking = true;
        transform.DOScale(Vector3.zero, shrinkDuration)
            .SetEase(Ease.InOutQuad)
            .SetUpdate(true)
            .OnStart(() =>
            {
                // Enlarges the object once by popScale as the tween begins, producing the pop
                // before the shrink.
                transform.localScale *= popScale;
            })
            .OnComplete(() => {
                Destroy(gameObject);
            });
    }

    public void InitFloating(Vector3 target)
    {
        targetPosition = target;
    }


}
