/*
 * Groups the DotObjective children under "Dots" and the LinkObjective children under "Links" with
 * an "ImageBack" sprite, and passes Setup, Show, Hide and HideInstant on to each of them. Init
 * must run first to gather the lists and cache the sprite, and Setup ends with HideInstant so
 * everything starts hidden until Show.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Shapes;
using UnityEngine.Events;

[ExecuteInEditMode]
public class Constellation : MonoBehaviour
{
    [HideInInspector] public List<DotObjective> dots;
    [HideInInspector] public List<LinkObjective> links;

    private SpriteRenderer imageBack;

    private bool onPlay;

    public void Init()
    {
        dots = new List<DotObjective>();

        links = new List<LinkObjective>();

        dots.AddRange(transform.Find("Dots").GetComponentsInChildren<DotObjective>());

        foreach (DotObjective dot in dots)        
        {            
            dot.Init();
        }

        links = new List<LinkObjective>();

        links.AddRange(transform.Find("Links").GetComponentsInChildren<LinkObjective>());

        foreach (LinkObjective link in links)
        {
            link.Init();
        }

        imageBack = transform.Find("ImageBack").GetComponent<SpriteRenderer>();
    }

    public void Setup()
    {
        onPlay = true;

        foreach (DotObjective dot in dots)
        {
            dot.Setup();
        }

        foreach (LinkObjective link in links)
        {
            link.Setup();
        }

        HideInstant();
    }

    public void Show()
    {
        // On tablet the whole constellation is drawn at three quarters size.
        if (R.get.ui.isTablet)
        {
            transform.localScale = Vector3.one * 0.75f;
        }

        foreach (DotObjective dot in dots)
        {
            dot.Show();
        }

        foreach (LinkObjective link in links)
        {
            link.Show();
        }

        // The backing sprite fades to 0.45 alpha, not full, over 0.2 s.
        imageBack.DOFade(0.45f, 0.2f).SetEase(Ease.OutQuad);
    }

    public void HideInstant()
    {
        foreach (DotObjective dot in dots)
        {
            dot.HideInstant();
        }

        foreach (LinkObjective link in links)
        {
            link.HideInstant();
        }

        // Alpha is set directly so the backing sprite vanishes at once, unlike the tween in Hide.
        U.SetAlpha(imageBack, 0f);
    }

    public void Hide()
    {
        foreach (DotObjective dot in dots)
        {
            dot.Hide();
        }

        foreach (LinkObjective link in links)
        {
            link.Hide();
        }

        imageBack.DOFade(0f, 0.15f).SetEase(Ease.InQuad);
    }

    private void Update()
    {
    }

}
