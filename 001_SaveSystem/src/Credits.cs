/*
 * Runs the credits screen: a backdrop, a quit button and a roll of text and logos that scrolls
 * upward. Init caches the children and leaves the object inactive; Show resets the roll and starts
 * AnimShow, which reveals the parts in stages and then sets rolling. Update moves the roll while
 * rolling and calls Hide once it passes 195 units. AnimHide fades everything, deactivates the
 * object and, when the screen was opened from the ending during a cutscene, tells the cutscene the
 * credits are done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using TMPro;

public class Credits : MonoBehaviour
{
    private SpriteRenderer background;

    private UIButton buttonQuit;

    private Transform roll;
    private TextMeshPro rollText;
    private bool rolling;
    private Vector3 rollbasePos;
    private float speed;

    private SpriteRenderer logos;
    private SpriteRenderer picta;
    private SpriteRenderer cnc;

    private bool fromEnding;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        buttonQuit = transform.Find("ButtonQuit").GetComponent<UIButton>();

        roll = transform.Find("Roll");
        rollText = roll.Find("Text").GetComponent<TextMeshPro>();
        // The roll is zeroed before being stored, so rollbasePos is the origin.
        roll.transform.localPosition = Vector3.zero;
        rollbasePos = roll.transform.localPosition;

        logos = roll.Find("Logos").GetComponent<SpriteRenderer>();
        picta = roll.Find("Picta").GetComponent<SpriteRenderer>();
        cnc = roll.Find("CNC").GetComponent<SpriteRenderer>();

        buttonQuit.Init();
        buttonQuit.HideInstant();

        background.enabled = false;
        logos.enabled = false;
        picta.enabled = false;
        cnc.enabled = false;

        gameObject.SetActive(false);

        speed = 0.9f;
    }

    /// <summary>
    /// Keeps the button's y and z and moves only its x to R.get.ui.refTopRightPosition.x.
    /// </summary>
    public void SetOnResolution()
    {
        buttonQuit.transform.localPosition = new Vector3(R.get.ui.refTopRightPosition.x, buttonQuit.transform.localPosition.y, buttonQuit.transform.localPosition.z);
    }

    public void Show(bool _fromEnding)
    {
        // Restarting from zero keeps Update's 195 threshold from firing straight away on a second
        // showing.
        roll.transform.localPosition = Vector3.zero;
        fromEnding = _fromEnding;

        gameObject.SetActive(true);

        StartCoroutine(AnimShow());
    }

    private IEnumerator AnimShow()
    {
        background.enabled = true;
        U.SetAlpha(background, 0f);

        background.DOFade(1f, 0.35f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.2f);

        buttonQuit.Show();

        yield return new WaitForSeconds(0.1f);

        roll.transform.localPosition = rollbasePos;

        rollText.enabled = true;
        // Text is re-enabled at full alpha because AnimHide left it faded and disabled.
        rollText.alpha = 1f;

        yield return new WaitForSeconds(0.4f);

        logos.enabled = true;
        picta.enabled = true;
        cnc.enabled = true;

        U.SetAlpha(logos, 0f);
        // Only the logos fade in; picta and cnc appear at full alpha at once.
        U.SetAlpha(picta, 1f);
        U.SetAlpha(cnc, 1f);


        logos.DOFade(1f, 0.45f).SetEase(Ease.OutQuad);

        // Scrolling begins about 1.7 s after Show: 0.2 + 0.1 + 0.4 + 1 s of waits.
        yield return new WaitForSeconds(1f);

        rolling = true;   
    }

    public void Hide()
    {
        StartCoroutine(AnimHide());
    }

    private IEnumerator AnimHide()
    {
        buttonQuit.Hide();

        rollText.DOFade(0f, 0.15f).SetEase(Ease.InQuad);

        logos.DOFade(0f, 0.15f).SetEase(Ease.InQuad);
        picta.DOFade(0f, 0.15f).SetEase(Ease.InQuad);
        cnc.DOFade(0f, 0.15f).SetEase(Ease.InQuad);

        yield return new WaitForSeconds(0.1f);

        background.DOFade(0f, 0.15f).SetEase(Ease.InQuad);

        yield return new WaitForSeconds(0.15f);

        rollText.enabled = false;
        background.enabled = false;
        logos.enabled = false;
        picta.enabled = false;
        cnc.enabled = false;

        rolling = false;
        gameObject.SetActive(false);

        // Only a screen opened from the ending, while the state is still a cutscene, signals the
        // cutscene, and R.get.cutscene is read as a Cutscene7 here.
        if (fromEnding && R.get.state == GameState.CUTSCENE)
        {
            (R.get.cutscene as Cutscene7).SetOkCredits();
        }
    }

    private void Update() 
    {
        // Holding the mouse button speeds the scroll from 0.9 to 3.85 units per second; the speed
        // is set every frame, even before rolling starts.
        if (Input.GetMouseButton(0))
        {
            speed = 3.85f;
        }
        else
        {
            speed = 0.9f;
        }

        if (rolling)
        {
            roll.transform.localPosition = new Vector3(roll.transform.localPosition.x, roll.transform.localPosition.y + speed * Time.deltaTime, roll.transform.localPosition.z);
        }

        // At 0.9 units per second the roll takes about 217 s to pass 195; with the button held,
        // about 51 s.
        if (roll.transform.localPosition.y > 195)
        {
            Hide();
        }
    }
}
