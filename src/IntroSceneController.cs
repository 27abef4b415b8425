using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using MEC;

public class IntroSceneController : MonoBehaviour
{

    public GameObject PressAnyKey;     // Text with "Press Any Key"
    [SerializeField] private float distance = 1f;
    [SerializeField] private float duration = 1f;
    [SerializeField] private LoopType loopType = LoopType.Yoyo;
    [SerializeField] private int loopCount = -1; // -1 means infinite

    private bool transitioning = false;

    // We'll store the starting position
    private Vector3 startPos;

    void Start()
    {
        // Application.targetFrameRate is global, so this 60 fps target stays in effect after the
        // scene changes.
        Application.targetFrameRate = 60;

        // Remember initial position
        startPos = PressAnyKey.transform.position;

        // Floating motion: go up by 1 unit, duration 1 sec, infinite loop, yoyo style
        PressAnyKey.transform
                   .DOMoveY(startPos.y + distance, duration)
                   .SetLoops(loopCount, loopType)
                   .SetEase(Ease.InOutSine);
    }

    private void Update()
    {
        // Check for any key
        if (Input.anyKeyDown && !transitioning)
        {
            // Set before starting the coroutine, so further key presses during the fade start no
            // second transition.
            transitioning = true;
            Timing.RunCoroutine(_MainMenuChange());
        }
    }

    public IEnumerator<float> _MainMenuChange()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("MetalHit1");
        // The MainMenu load waits until FadeCanvas has finished fading out.
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeOut()));
        SceneManager.LoadScene("MainMenu");
    }
}
