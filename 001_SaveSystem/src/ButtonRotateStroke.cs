/*
 * Represents one stroke of a ButtonRotate. Init caches its SpriteRenderer and Animator, and Show
 * fires the "Play" trigger and marks the stroke busy until a DOTween delayed call clears it 0.8 s
 * later. Hide returns the stroke to "Idle".
 */
using UnityEngine;
using DG.Tweening;

public class ButtonRotateStroke : MonoBehaviour {

    [HideInInspector]
    public SpriteRenderer sprite;
    private Animator animator;
    [HideInInspector]
    public bool onAnim = false;

    public void Init()
    {
        sprite = transform.GetComponent<SpriteRenderer>();
        animator = transform.GetComponent<Animator>();
    }

    public void Hide()
    {
        onAnim = false;
        animator.Play("Idle");
        // Resetting the trigger discards a Play request that the animator has not consumed yet.
        animator.ResetTrigger("Play");
    }

    public void Show()
    {
        sprite.enabled = true;
        animator.SetTrigger("Play");
        onAnim = true;

        DOVirtual.DelayedCall(0.8f, EndShow);
    }

    public void EndShow()
    {
        onAnim = false;
    }
}
