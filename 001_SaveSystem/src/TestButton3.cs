/*
 * Gives hover feedback for a button that animates only an Icon child. Start caches the Collider,
 * the SortingGroup, the child sprites and the Icon SpriteRenderer. Mouse enter and exit switch the
 * cursor through R.get and tween the icon's scale up to 1.11 over 0.25 s, then back to 1 over 0.15
 * s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;
using UnityEngine.Events;

public class TestButton3 : MonoBehaviour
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

        // A missing Icon child makes this line throw, and the hover handlers need icon set.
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
        icon.transform.DOScale(1.11f, 0.25f).SetEase(Ease.OutQuad);
    }

    protected virtual void OnMouseExit()
    {
        R.get.SetCursorBase();
        icon.transform.DOScale(1f, 0.15f).SetEase(Ease.OutQuad);
    }
}
