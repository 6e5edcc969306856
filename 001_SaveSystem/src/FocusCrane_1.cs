/*
 * Runs a three-page notebook close-up in which clicking a page brings it to the front. Init finds
 * and initialises the pages and records them in listPages before handing over to the base focus.
 * ClickPage then rescales and reorders every page, and Show and HideInstant turn the page
 * colliders on and off along with the view.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class FocusCrane_1 : Focus
{
    FocusCarnetPage_1 page1;
    FocusCarnetPage_1 page2;
    FocusCarnetPage_1 page3;
    FocusCarnetPage_1 currentPage;
    List<FocusCarnetPage_1> listPages;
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
       
        // currentPage starts as page1 without changing its scale or sorting order, so a first
        // click on page1 is ignored by ClickPage.
        currentPage = page1;

        base.Init(_parentObject);
    }

    public override void ClickPage(FocusCarnetPage_1 pageClick)
    {
        if (pageClick == currentPage)
            return;

        foreach (FocusCarnetPage_1 page in listPages)
        {
            if (page != pageClick)
            {
                // Back pages shrink to 0.8 over 0.2 s with sortingOrder 1. The clicked page grows
                // back to 1 with an overshooting ease and gets sortingOrder 2, so it draws on top.
                page.transform.DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
                page.group.sortingOrder = 1;
            }
            else
            {
                page.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
                page.group.sortingOrder = 2;
            }
        }

        currentPage = pageClick;
    }

    public override void Show(bool canQuit = false)
    {
        base.Show(canQuit);

        foreach (FocusCarnetPage_1 page in listPages)
        {
            page.col.enabled = true;
        }
    }

    public override void HideInstant()
    {
        base.HideInstant();

        foreach(FocusCarnetPage_1 page in listPages)
        {
            page.col.enabled = false;
        }
    }
}
