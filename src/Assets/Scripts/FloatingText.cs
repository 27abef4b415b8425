using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Tables;
using UnityEngine.UI;
using MEC;
using System.Collections.Generic;
/// <summary>
/// Floating text that jumps up with a small random sideways drift, sinks back a little, fades out,
/// then destroys itself. Every tween uses SetUpdate(true), so the text still animates while
/// Time.timeScale is 0.
/// </summary>
public class FloatingText : MonoBehaviour
{
    public float jumpHeight = 1f;
    public float jumpDuration = .8f;
    public float relaxDuration = .2f;
    public float sideToSideRange = .2f;
    public float relaxDownwardOffset = .1f;
    public float fadeOutDuration = .1f;
    public float delayBeforeDeletion;
    Vector3 originalPosition;
    /// <summary>
    /// Never reset, so each instance plays its jump only once.
    /// </summary>
    bool isJumping;

    public Color StartingColor;
    public bool IsCrit;
    void Start() {}
    public void JumpAndRelax()
    {
        if (!isJumping)
        {
            isJumping = true;
            // Generate a random side-to-side displacement
            float randomSideToSide = Random.Range(-sideToSideRange, sideToSideRange);
            // With the defaults and a start of (0,0,0), the target lands between (-0.2,1,0) and
            // (0.2,1,0).
            Vector3 jumpTarget = originalPosition + new Vector3(randomSideToSide, jumpHeight, 0f);
            transform.DOMove(jumpTarget, jumpDuration)
            .SetEase(Ease.OutElastic)
            .SetUpdate(true)
            .OnComplete(()=> {Timing.RunCoroutine(RelaxAnimation().CancelWith(gameObject), Segment.SlowUpdate);});
           
        }
        
    }
    IEnumerator<float> RelaxAnimation()
    {
        // Sinks from wherever the jump ended, not from originalPosition. With the defaults it ends
        // about 0.9 above the start.
        Vector3 relaxTarget = transform.position - new Vector3(0f, relaxDownwardOffset, 0f);
        transform.DOMove(relaxTarget, relaxDuration)
            .SetEase(Ease.InQuad)
            .SetUpdate(true);

        yield return Timing.WaitForSeconds(relaxDuration);
        // A world-space TextMeshPro is checked first. Otherwise a UI TextMeshProUGUI is assumed to
        // be on this object.
        if (GetComponent<TextMeshPro>())
        {
            GetComponent<TextMeshPro>()
                .DOFade(0f, fadeOutDuration)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    // Delete the game object after a delay
                    DOVirtual.DelayedCall(delayBeforeDeletion, DestroyGameObject).SetUpdate(true);
                });
        }
        else
        {
            GetComponent<TextMeshProUGUI>()
                .DOFade(0f, fadeOutDuration)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    // Delete the game object after a delay
                    DOVirtual.DelayedCall(delayBeforeDeletion, DestroyGameObject).SetUpdate(true);
                });
        }


       
    }

    void DestroyGameObject()
    {
        // Destroy the game object
        Destroy(gameObject);
    }

    /// <summary>
    /// Call this after the object is positioned, because the current position becomes the jump
    /// origin. If neither text component exists, the text is not set but the animation still runs.
    /// </summary>
    public void InitFloatText(string TextString, bool IsACrit = false)
    {
        TMP_Text textComponent = GetComponent<TextMeshPro>();
        // TMP_Text is the shared base, so either the world-space or the UI text component works
        // here.
        textComponent ??= GetComponent<TextMeshProUGUI>();
        if (textComponent != null)
        {
            textComponent.text = TextString;
           
            StartingColor = textComponent.color;
        }
        
      
        
        IsCrit = IsACrit;
        originalPosition = transform.position;
        JumpAndRelax();
    }
}
