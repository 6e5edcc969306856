/*
 * Shows three notebook pages in a focus view, found under "Cont/Page1" to "Cont/Page3", and brings
 * a clicked page to the front. Init builds listPages and marks Page1 as current before calling the
 * base Init. ClickPage scales the chosen page to 1 with sortingOrder 2 and shrinks every other
 * page to 0.8 with order 1. Show enables each page's collider and HideInstant disables them, so
 * pages take clicks only while the focus is up.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;

public class FocusArtefacts_2 : Focus
{
    private FocusCarnetPage_1 page1;
    private FocusCarnetPage_1 page2;
    private FocusCarnetPage_1 page3;
    private FocusCarnetPage_1 currentPage;
    private List<FocusCarnetPage_1> listPages;

    public override void Init(InteractiveObject _parentObject)
    {
        listPages = new List<FocusCarnetPage_1>();
        page1 = transform.Find("Cont/Page1").GetComponent<FocusCarnetPage_1>();
        page2 = transform.Find("Cont/Page2").GetComponent<FocusCarnetPage_1>();
        page3 = transform.Find("Cont/Page3").GetComponent<FocusCarnetPage_1>();
        page1.Init();
        page2.Init();
        page3.Init();
        listPages.Add(page1);
        listPages.Add(page2);
        listPages.Add(page3);

        // Page1 starts as current, so clicking Page1 first does nothing.
        currentPage = page1;

        base.Init(_parentObject);
    }

    public override void ClickPage(FocusCarnetPage_1 pageClick)
    {
        // Clicking the page that is already current is ignored, so its tween is not restarted.
        if (pageClick != currentPage)
        {
            foreach (FocusCarnetPage_1 p in listPages)
            {
                if (p != pageClick)
                {
                    p.transform.DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
                    p.group.sortingOrder = 1;
                }
                else
                {
                    p.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
                    p.group.sortingOrder = 2;
                }
            }

            currentPage = pageClick;
        }
    }

    public override void Show(bool canQuit = false)
    {
        base.Show(canQuit);

        foreach (FocusCarnetPage_1 p in listPages)
        {
            p.col.enabled = true;
        }
    }

    public override void HideInstant()
    {
        base.HideInstant();

        foreach (FocusCarnetPage_1 p in listPages)
        {
            p.col.enabled = false;
        }
    }
}
