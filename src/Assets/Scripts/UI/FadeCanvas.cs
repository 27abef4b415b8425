/*
 * Persistent singleton for a full-screen fade image. _FadeOut and _FadeIn are MEC coroutines that
 * tween the image's alpha with DOTween over FadeTime and then wait the same time, so a caller
 * waiting on them resumes once the fade is done.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MEC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FadeCanvas : MonoBehaviour
{
    public Image FadeImage;

    public static FadeCanvas Instance { get; private set; }

    /// <summary>
    /// Length in seconds of each fade.
    /// </summary>
    private float FadeTime = 0.2f;

    private bool FadeOutRunning = false;
    private bool FadeInRunning = false;
    void Awake()
    {
        if (Instance == null)
        {

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        FadeImage.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator<float> _FadeOut()
    {
        FadeOutRunning = true;
        FadeImage.gameObject.SetActive(true);
        // A zero-length tween snaps alpha to 0 first, so the fade always starts from transparent.
        FadeImage.DOFade(0, 0);
        FadeImage.DOFade(1, FadeTime);
        yield return Timing.WaitForSeconds(FadeTime);

    }   
    public IEnumerator<float> _FadeIn()
    {
        FadeImage.gameObject.SetActive(true);
        // Snaps the image to opaque before fading it out.
        FadeImage.DOFade(1, 0);
        FadeImage.DOFade(0, FadeTime);
        yield return Timing.WaitForSeconds(FadeTime);
        // The image is disabled only after the wait, once it is fully transparent.
        FadeImage.gameObject.SetActive(false);
    }


}
