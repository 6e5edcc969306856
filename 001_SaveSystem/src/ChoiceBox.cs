/*
 * Shows one selectable dialogue choice as a bubble and sends its ID on when clicked. Init caches
 * the Bulle, Debug and Text children and the Collider2D, keeps the bubble colour, then hides
 * everything. Setup stores the text and tints inactive choices. Show runs AnimShow, which grows
 * and fades in the bubble and text, enables the collider for active choices and sets hasEnded.
 * OnMouseDown passes ID to the interaction manager as lastChoiceID only after hasEnded, and
 * EndAnimText shows the full text at once.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using DG.Tweening;

public class ChoiceBox : MonoBehaviour
{
    private SpriteRenderer bulle;
    private TextMeshPro debugID;
    private TextMeshPro textDialog;
    float bulleMaxWidth;
    string fullText;
    Collider2D col;
    [HideInInspector] public int ID;
    /// <summary>
    /// Set by Show and cleared only by HideInstant, so further Show calls do nothing until the box
    /// is hidden.
    /// </summary>
    bool onAction;
    string lastPerso;
    /// <summary>
    /// Gates OnMouseDown; set at the end of AnimShow and EndAnimTextAnim.
    /// </summary>
    bool hasEnded;
    public bool isLeft;
    [HideInInspector] public bool onChoice;
    [HideInInspector] public bool inactive;
    Color baseColor;
    Color inactiveColor;

    public void Init(int _ID)
    {
        ID = _ID;
        //Récupère toutes les composantes
        this.bulle = transform.Find("Bulle").GetComponent<SpriteRenderer>();
        this.debugID = transform.Find("Debug").GetComponent<TextMeshPro>();
        this.textDialog = transform.Find("Text").GetComponent<TextMeshPro>();
        col = this.GetComponent<Collider2D>();
        this.bulleMaxWidth = this.bulle.size.x;
        this.lastPerso = "";
        baseColor = bulle.color;
        inactiveColor = U.HexToColor("91919A");
        // Starts hidden; the other methods rely on the references cached above.
        HideInstant();
    }

    public void HideInstant()
    {
        bulle.enabled = false;
        debugID.enabled = false;
        textDialog.enabled = false;
        col.enabled = false;
        onAction = false;
    }

    public void Setup(string _text, string _fullID, bool _inactive = false)
    {
        inactive = false;
        fullText = _text;
        debugID.text = "[ " + _fullID + " ]";
        textDialog.text = fullText;



        // Text is enabled briefly so ForceMeshUpdate builds its mesh; AnimShow later reads the
        // rendered width.
        textDialog.enabled = true;
        textDialog.ForceMeshUpdate();
        textDialog.enabled = false;

        onChoice = true;
        inactive = _inactive;
        if (inactive)
        {
            bulle.color = inactiveColor;

        }
        else
        {
            bulle.color = baseColor;
        }
    }

    public void Show()
    {
        if (onAction == false)
        {
            HideInstant();
            this.onAction = true;
            StartCoroutine(AnimShow());

        }
    }

    IEnumerator AnimShow()
    {
        this.textDialog.enabled = true;
        // Bubble width is the rendered text width plus 1 and its height is fixed, so text 3.2 wide
        // grows the bubble from 0.5 by 0.6 to 4.2 by 1.
        float width = 1 + textDialog.GetRenderedValues(false).x;
        float height = 1;
        bulle.enabled = true;

        bulle.size = new Vector2(0.5f, 0.6f);
        bulle.SetAlpha(0);
        if (inactive == true)
        {
            // Inactive choices stop at 0.75 alpha.
            bulle.DOFade(0.75f, 0.15f).SetEase(Ease.OutQuad);

        }
        else
        {
            bulle.DOFade(1, 0.15f).SetEase(Ease.OutQuad);

        }
        DOTween.To(() => bulle.size, x => bulle.size = x, new Vector2(width, height), 0.35f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.1f);
        textDialog.enabled = true;
        textDialog.alpha = 0;

        textDialog.DOFade(1, 0.3f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.2f);
        // Inactive choices never get a collider from here, so they can't be clicked after showing.
        if (inactive == false)
        {
            col.enabled = true;
        }

        hasEnded = true;
    }

    Coroutine animTextCoroutine;
    IEnumerator AnimText()
    {
        hasEnded = false;
        int visibleChar = 0;

        var maxVisibleChar = fullText.Length;
        var timerBase = 0.008f; // time to wait for next char
        var timerLowFramerate = timerBase; // TMPro-bug fix. When text is being built, fps < 30, some characters appear too early.


        // Runs Length + 1 times so maxVisibleCharacters ends equal to Length.
        for (int j = 0; j < maxVisibleChar + 1; j++)
        {
            if (hasEnded == true)
            {
                yield return null;

            }

            textDialog.maxVisibleCharacters = visibleChar;
            visibleChar++;

            // When a frame is slower than the running timer, the next character appears without
            // waiting. With deltaTime 0.02 the timer goes 0.008, then 0.016, then 0.024, and three
            // characters appear before it resets and waits.
            if (Time.deltaTime > timerLowFramerate)
            {
                timerLowFramerate += timerBase;
            }
            else
            {
                timerLowFramerate = timerBase;
                yield return new WaitForSeconds(timerBase);
            }

        }
        hasEnded = true;
    }

    private void OnMouseDown()
    {
        // Clicks before the show or type animation ends are not taken as a choice, but are still
        // reported below in the LEVEL state.
        if (hasEnded == true)
        {
            // Turning the collider off stops a second click from sending the choice again.
            col.enabled = false;
            R.get.interactionManager.lastChoiceID = ID;
            R.get.interactionManager.NextStep();
        }

        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();

        }
    }

    public void EndAnimText()
    {

        // Stops AnimText when one was started into animTextCoroutine.
        if (animTextCoroutine != null) StopCoroutine(animTextCoroutine);
        StartCoroutine(EndAnimTextAnim());
    }

    IEnumerator EndAnimTextAnim()
    {
        textDialog.maxVisibleCharacters = fullText.Length;
        hasEnded = true;
        yield return new WaitForSeconds(0.1f);
        // The collider returns 0.1 s after the full text is shown.
        col.enabled = true;
    }
}
