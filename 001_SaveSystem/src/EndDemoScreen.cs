using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Screen shown over the map once the level has ended. UIManager keeps it inactive until
/// ShowEndDemo; nothing hides it again.
/// </summary>
public class EndDemoScreen : MonoBehaviour
{
    private SpriteRenderer background;
    private Collider col;
    private TextMeshPro text;
    private List<UIButton> buttons;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        // The background collider keeps the map behind from being clicked.
        col = background.GetComponent<Collider>();
        text = transform.Find("Text").GetComponent<TextMeshPro>();

        buttons = new List<UIButton>(transform.GetComponentsInChildren<UIButton>());
        foreach (UIButton button in buttons)
        {
            button.Init();
            button.HideInstant();
        }

        background.enabled = false;
        U.SetAlpha(background, 0f);
        col.enabled = false;
        text.enabled = false;
        text.alpha = 0f;
    }

    public void Show()
    {
        StartCoroutine(AnimShow());
    }

    private IEnumerator AnimShow()
    {
        col.enabled = true;
        background.enabled = true;
        background.DOFade(1f, 0.45f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.45f);

        text.enabled = true;
        text.DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
        yield return new WaitForSeconds(0.3f);

        foreach (UIButton button in buttons)
        {
            button.Show();
        }
    }
}
