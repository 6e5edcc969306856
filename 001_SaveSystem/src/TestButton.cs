/*
 * Gives a sprite button hover feedback. Start caches the Collider, the SortingGroup and the child
 * SpriteRenderers, including those named Background and Icon. Mouse enter and exit then switch the
 * cursor through R.get and tween those two children with DOTween. Enter grows the background and
 * icon over 0.25 s and tilts the icon; exit returns both to unit scale and zero rotation over a
 * quicker 0.15 s. Start must have run before any hover, because the handlers use background and
 * icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;
using UnityEngine.Events;

public class TestButton : MonoBehaviour
{

    // VARIABLES SET ################
    [HideInInspector]
    public Collider col;
    private List<SpriteRenderer> sprites;
    private SpriteRenderer background;
    private SpriteRenderer icon;
    private SortingGroup sortingGroup;
    public bool left;

    // METHODES SET ################

    void Start()
    {
        col = transform.GetComponent<Collider>();
        sprites = new List<SpriteRenderer>(transform.GetComponentsInChildren<SpriteRenderer>());

        // Find returns null when a child name is missing, so GetComponent then throws; the
        // children must be named exactly Background and Icon.
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        icon = transform.Find("Icon").GetComponent<SpriteRenderer>();
        sortingGroup = transform.GetComponent<SortingGroup>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected virtual void OnMouseEnter()
    {
        R.get.SetCursorClick();
        background.transform.DOScale(1.04f, 0.25f).SetEase(Ease.OutQuad);
        icon.transform.DOScale(1.15f, 0.25f).SetEase(Ease.OutQuad);
        // The tilt direction comes from left: true gives +2.5 degrees about Z, false gives -2.5.
        icon.transform.DOLocalRotate(new Vector3(0, 0, (left ? 1 : -1) * 2.5f), 0.25f).SetEase(Ease.OutQuad);
    }

    protected virtual void OnMouseExit()
    {
        R.get.SetCursorBase();
        background.transform.DOScale(1f, 0.15f).SetEase(Ease.OutQuad);
        icon.transform.DOScale(1f, 0.15f).SetEase(Ease.OutQuad);
        icon.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.OutQuad);
    }
}
