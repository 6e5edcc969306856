using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Dialogue box of the level. It stays on screen from one line to the next until HideInstant; a
/// click on it or the space bar ends the current line, which releases the interaction waiting in
/// WaitForStep.
/// </summary>
public class DialogBox : MonoBehaviour
{
    private SpriteRenderer background;
    private SpriteRenderer spritePortrait;
    private TextMeshPro textName;
    private TextMeshPro textDialog;
    private Collider col;

    /// <summary>
    /// Set by UIManager before each Show; a line that gives a token cannot be dismissed until the
    /// new token has risen.
    /// </summary>
    [HideInInspector] public bool isToken;

    /// <summary>
    /// True once the current line can be dismissed; cleared as soon as it is, so one line sends one
    /// NextStep.
    /// </summary>
    private bool canNext;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        spritePortrait = transform.Find("Portrait").GetComponent<SpriteRenderer>();
        textName = transform.Find("Name").GetComponent<TextMeshPro>();
        textDialog = transform.Find("Text").GetComponent<TextMeshPro>();
        col = transform.GetComponent<Collider>();
        HideInstant();
    }

    public void Show(string name, string text, string lineId, Sprite portrait, Color color, bool isVO, string persoId)
    {
        ShowLine(text, lineId, isToken);

        textName.text = name;
        textName.color = color;
        textName.enabled = true;
        textName.alpha = 0f;
        textName.DOFade(1f, 0.2f).SetEase(Ease.OutQuad).SetId("ShowDialogBox");

        spritePortrait.sprite = portrait;
        spritePortrait.enabled = true;
        U.SetAlpha(spritePortrait, 0f);
        spritePortrait.DOFade(1f, 0.2f).SetEase(Ease.OutQuad).SetId("ShowDialogBox");

        // The speaker gets the small bubble over the head, the thought icon for voice-over lines.
        // A speaker missing from the scene was already reported by UIManager and gets no bubble.
        if (R.get.level.currentScene.dicoCharacters.ContainsKey(persoId))
        {
            R.get.ui.ShowMiniBulle(persoId);
            if (isVO)
            {
                R.get.ui.miniBulle.SetOnMind();
            }
            else
            {
                R.get.ui.miniBulle.SetOnDialog();
            }
        }
        else
        {
            R.get.ui.HideMiniBulle();
        }
    }

    /// <summary>
    /// A line with no speaker: no name, portrait or bubble.
    /// </summary>
    public void ShowSpecial(string text, string lineId)
    {
        ShowLine(text, lineId, false);

        textName.enabled = false;
        textName.alpha = 0f;
        spritePortrait.enabled = false;
        U.SetAlpha(spritePortrait, 0f);

        R.get.ui.HideMiniBulle();
    }

    private void ShowLine(string text, string lineId, bool waitToken)
    {
        DOTween.Kill("ShowDialogBox");
        StopAllCoroutines();
        canNext = false;

        // Every line has its voice clip named after its ID; playing one stops the previous line.
        R.get.audio.PlayDialogId(lineId);

        textDialog.text = text;

        background.enabled = true;
        background.DOFade(1f, 0.15f).SetEase(Ease.OutQuad).SetId("ShowDialogBox");
        textDialog.enabled = true;
        textDialog.alpha = 0f;
        textDialog.DOFade(1f, 0.2f).SetEase(Ease.OutQuad).SetId("ShowDialogBox");
        col.enabled = true;

        // A token line waits for UIManager.AnimAddNewToken to bring the token up (0.3 s + 1.15 s),
        // other lines only for the fade-in.
        StartCoroutine(AllowNext(waitToken ? 1.45f : 0.2f));
    }

    private IEnumerator AllowNext(float delay)
    {
        yield return new WaitForSeconds(delay);
        canNext = true;
    }

    /// <summary>
    /// Also stops the voice of the line.
    /// </summary>
    public void HideInstant()
    {
        DOTween.Kill("ShowDialogBox");
        StopAllCoroutines();
        canNext = false;
        col.enabled = false;

        background.enabled = false;
        U.SetAlpha(background, 0f);
        spritePortrait.enabled = false;
        U.SetAlpha(spritePortrait, 0f);
        textName.enabled = false;
        textName.alpha = 0f;
        textDialog.enabled = false;
        textDialog.alpha = 0f;

        R.get.audio.StopDialog();
    }

    public void OnSpacebarPressed()
    {
        if (canNext)
        {
            Next();
        }
    }

    /// <summary>
    /// The box is left on screen: the next line replaces it, or the interaction hides it.
    /// </summary>
    private void Next()
    {
        canNext = false;
        R.get.interactionManager.NextStep();
    }

    private void OnMouseDown()
    {
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }

        if (canNext)
        {
            Next();
        }
    }

    private void OnMouseOver()
    {
        R.get.SetCursorClick();
    }

    private void OnMouseExit()
    {
        R.get.SetCursorBase();
    }
}
