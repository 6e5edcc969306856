/*
 * A UIButton whose ButtonRotateStroke children animate. ShowWithIntro plays every stroke once in
 * the intro colour, 0.08 s apart, then starts a loop that replays random idle strokes in the base
 * colour; Show starts that loop directly. Init must run first: it collects and hides the strokes
 * and reads the base colour from the first one. A click stops the animation, shows every stroke,
 * plays the "Rotation" sound, then runs the base click handling.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ButtonRotate : UIButton
{
    List<ButtonRotateStroke> strokes;

    Coroutine coroutineShow;
    Coroutine coroutinePlay;
    private bool onAnim = false;
    private Color baseColor;
    private Color introColor;
    public bool isRight;

    public override void Init()
    {
        base.Init();
        strokes = new List<ButtonRotateStroke>(transform.GetComponentsInChildren<ButtonRotateStroke>());

        foreach (var stroke in strokes)
        {
            stroke.Init();
            stroke.Hide();
        }

        // Requires at least one ButtonRotateStroke child; with none, indexing the empty list
        // throws.
        baseColor = strokes[0].sprite.color;

        introColor = U.HexToColor("FDD282").WithAlpha(1);
    }

    public override void Show()
    {
        col.enabled = true;
        active = true;

        // The onAnim check prevents a second loop from starting while one is already running.
        if (!onAnim) coroutinePlay = StartCoroutine(AnimPlay());
    }

    public void ShowWithIntro()
    {
        col.enabled = true;
        active = true;
        // Unlike Show, this path does not check onAnim; AnimStart checks it after the last intro
        // stroke.
        coroutineShow = StartCoroutine(AnimStart());
    }


    public override void HideInstant()
    {
        active = false;
        SimpleHide();
    }

    public override void SimpleHide()
    {
        if (coroutineShow != null) StopCoroutine(coroutineShow);
        if (coroutinePlay != null) StopCoroutine(coroutinePlay);

        foreach (var stroke in strokes)
        {
            stroke.Hide();
        }

        // Clearing onAnim ends any loop and lets the next Show or intro start a fresh one.
        onAnim = false;
        col.enabled = false;
    }

    IEnumerator AnimStart()
    {
        foreach (var stroke in strokes)
        {
            stroke.sprite.color = introColor.WithAlpha(1);
            stroke.Show();
            yield return new WaitForSeconds(0.08f);
        }

        if (!onAnim) coroutinePlay = StartCoroutine(AnimPlay());
    }

    IEnumerator AnimPlay()
    {
        // Set before the 0.75 s wait, so a Show during that delay does not start a duplicate loop.
        onAnim = true;
        yield return new WaitForSeconds(0.75f);

        while (onAnim)
        {
            var done = false;
            var i = 0;

            // Makes at most 30 random picks to find a stroke that is not already animating; if all
            // 30 land on busy strokes, no stroke is shown in this tick.
            while (!done && i < 30)
            {
                i++;
                var r = Random.Range(0, strokes.Count);

                if (!strokes[r].onAnim)
                {
                    done = true;
                    strokes[r].sprite.color = baseColor.WithAlpha(1);
                    strokes[r].Show();
                }
            }

            yield return new WaitForSeconds(Random.Range(0.15f, 0.8f));
        }
    }

    public override void OnClick()
    {
        SimpleHide();

        foreach (var stroke in strokes)
        {
            stroke.sprite.color = baseColor.WithAlpha(1);
            stroke.Show();
        }

        R.get.audio.Play("Rotation");
        base.OnClick();
    }
    
    /// <summary>
    /// Only resets the cursor; the base exit handling is not called.
    /// </summary>
    protected override void OnMouseExit()
    {
        R.get.SetCursorBase();
    }
}
