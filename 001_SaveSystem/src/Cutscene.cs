/*
 * Plays a cutscene video between fades to and from black, then loads "Level " followed by ID, or
 * "MainMenu" when ID is 7. Init finds the "Video" object and stores the running PlayCutscene so
 * Skip can stop it and run a shorter fade of its own. okToStop and tooLateToStop bound the window
 * in which a click shows the skip button and Skip acts; the virtual members let subclasses change
 * the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;
using Shapes;

public class Cutscene : MonoBehaviour
{
    public float duration;
    public int ID;

    public VideoPlayer video;

    [HideInInspector] public Coroutine coroutineCutscene;
    [HideInInspector] public bool tooLateToStop;
    [HideInInspector] public bool okToStop;
    [HideInInspector] public float timerButtonSkip;
    [HideInInspector] public float maxTimerButtonSkip;

    public bool onContinue;
    public float timer;

    public virtual void Init()
    {    
        video = GameObject.Find("Video").GetComponent<VideoPlayer>();

        coroutineCutscene = StartCoroutine(PlayCutscene());
    }

    public virtual IEnumerator PlayCutscene()
    {
        R.get.ui.SetOverlayBlack(true);

        yield return new WaitForSeconds(1f);

        video.Play();

        R.get.audio.FadeIn("Cutscene", 1f);

        yield return new WaitForSeconds(0.35f);

        R.get.ui.HideOverlay(true, 2f);

        // Skipping opens 1.35 s after Init and closes at duration + 0.55 s; with duration 30 the
        // window runs from 1.35 s to 30.55 s.
        okToStop = true;

        yield return new WaitForSeconds(duration - 0.8f);

        tooLateToStop = true;
        R.get.ui.HideButtonSkip();

        R.get.ui.SetOverlayBlack(true);
        R.get.ui.ShowOverlay(true, 2f);

        R.get.audio.FadeOutAndStop("Cutscene", 0.75f);

        yield return new WaitForSeconds(2.1f);

        if (ID != 7)
        {
            SceneManager.LoadSceneAsync("Level " + ID);
        }
        else
        {
            SceneManager.LoadSceneAsync("MainMenu");
        }
    }

    public virtual void Skip()
    {
        R.get.ui.HideButtonSkip();

        // Acts only inside the window, and tooLateToStop is set first so a second call or a later
        // click cannot start it again.
        if (!tooLateToStop && okToStop)
        {
            tooLateToStop = true;

            R.get.ui.HideButtonSkip();

            StopCoroutine(coroutineCutscene);
            StartCoroutine(AnimSkip());
        }
    }

    private IEnumerator AnimSkip()
    {
        R.get.ui.SetOverlayBlack(true);
        R.get.ui.ShowOverlay(true, 2f);

        R.get.audio.FadeOutAndStop("Cutscene", 0.75f);

        // The video stops only after the 2 s fade has covered it, and the scene loads 0.55 s
        // later.
        yield return new WaitForSeconds(2f);

        video.Stop();

        yield return new WaitForSeconds(0.55f);

        if (ID != 7)
        {
            SceneManager.LoadSceneAsync("Level " + ID);
        }
        else
        {
            SceneManager.LoadSceneAsync("MainMenu");
        }
    }

    private void Update()
    {
        // A click inside the skip window shows the button and restarts a 2 s countdown that hides
        // it again.
        if (Input.GetMouseButtonDown(0) && !tooLateToStop && okToStop)
        {
            R.get.ui.ShowButtonSkip();
            onContinue = true;
            timer = 0f;
        }
        if (onContinue)
        {
            timer += Time.deltaTime;
            if (timer >= 2f)
            {
                onContinue = false;
                timer = 0f;
                R.get.ui.HideButtonSkip();
            }
        }
    }

    /// <summary>
    /// Halts the countdown without resetting timer, so StartTimerButtonSkip resumes from where it
    /// stopped.
    /// </summary>
    public void PauseTimerButtonSkip()
    {
        onContinue = false;
    }

    public void StartTimerButtonSkip()
    {
        onContinue = true;
    }
}
