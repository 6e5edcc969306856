/*
 * Draws a line between two objective dots, with the line's alpha driven by a tween. Init fetches
 * the Line and must come first; Setup copies the dots' local positions to the endpoints. Show
 * tweens currentAlpha, Update writes it into the line colour every frame, and HideInstant kills
 * the tween by its id and zeroes the alpha.
 */
using UnityEngine;
using Shapes;
using DG.Tweening;

public class LinkObjective : MonoBehaviour
{
    public DotObjective startPoint;
    public DotObjective endPoint;

    Line line;
    float currentAlpha = 0f;

    public void Init()
    {
        this.line = this.transform.GetComponent<Line>();
        currentAlpha = 0f;
    }

    public void Setup()
    {
        // Endpoints take the dots' local positions directly, with no conversion between
        // transforms.
        line.Start = startPoint.transform.localPosition;
        line.End = endPoint.transform.localPosition;
    }

    public void Show()
    {   
        if(startPoint.obj.completed)
        {
            // Both branches run the same 0.3 s fade from 0 to 1, under this link's id so that
            // HideInstant can kill it.
            DOTween.To(x => currentAlpha = x, 0, 1f, 0.3f).SetEase(Ease.OutQuad).SetId(this);
        }
        else
        {
            DOTween.To(x => currentAlpha = x, 0, 1f, 0.3f).SetEase(Ease.OutQuad).SetId(this);
        }
        
    }

    public void Hide()
    {
        HideInstant();
    }

    public void HideInstant()
    {
        // The id matches SetId(this) in Show, so a running fade is stopped first; otherwise Update
        // would raise the alpha again on the next frame.
        DOTween.Kill(this);
        currentAlpha = 0;
        line.Color = line.Color.WithAlpha(0f);
    }

    private void Update()
    {
        // Because the alpha is rewritten every frame, any alpha set elsewhere on the line is
        // overwritten by currentAlpha.
        line.Color = line.Color.WithAlpha(currentAlpha);
    }

}
