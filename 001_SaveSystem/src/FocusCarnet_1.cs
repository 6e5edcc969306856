/*
 * Shows a four-page logbook in a focus view, where clicking a page brings it to the front. Init
 * finds Page1 to Page4 under Cont and initialises each one. It stores them in listPages with Page1
 * as current, then calls base.Init and fills listTexts with every page's Text1 and Text2.
 * ClickPage swaps the current page by rescaling, re-sorting and re-stacking each page, while Show
 * and HideInstant switch each page's col on and off.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FocusCarnet_1 : Focus {
    private FocusCarnetPage_1 page1;
    private FocusCarnetPage_1 page2;
    private FocusCarnetPage_1 page3;
    private FocusCarnetPage_1 page4;

    private FocusCarnetPage_1 currentPage;
    /// <summary>
    /// Pages in index order; the index also sets each page's z depth in ClickPage.
    /// </summary>
    private List<FocusCarnetPage_1> listPages;


    public override void Init(InteractiveObject _parentObject) {
        listPages = new List<FocusCarnetPage_1>();

        page1 = transform.Find("Cont/Page1").GetComponent<FocusCarnetPage_1>();
        page2 = transform.Find("Cont/Page2").GetComponent<FocusCarnetPage_1>();
        page3 = transform.Find("Cont/Page3").GetComponent<FocusCarnetPage_1>();
        page4 = transform.Find("Cont/Page4").GetComponent<FocusCarnetPage_1>();

        page1.Init();
        page2.Init();
        page3.Init();
        page4.Init();

        listPages.Add(page1);
        listPages.Add(page2);
        listPages.Add(page3);
        listPages.Add(page4);

        currentPage = page1;
        currentPage.current = true;

        base.Init(_parentObject);

        // Rebuilt after base.Init with eight entries, in page order, Text1 before Text2 for each
        // page.
        listTexts = new List<TMPro.TextMeshPro>();
        listTexts.Add(page1.transform.Find("Text1").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page1.transform.Find("Text2").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page2.transform.Find("Text1").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page2.transform.Find("Text2").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page3.transform.Find("Text1").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page3.transform.Find("Text2").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page4.transform.Find("Text1").GetComponent<TMPro.TextMeshPro>());
        listTexts.Add(page4.transform.Find("Text2").GetComponent<TMPro.TextMeshPro>());
    }

    public override void ClickPage(FocusCarnetPage_1 pageClick) {
        // Clicking the page that is already in front does nothing, not even the sound.
        if (pageClick != currentPage) {
            // Integer Random.Range excludes the upper bound, so this plays LogbookPaper1 to
            // LogbookPaper4.
            R.get.audio.Play("LogbookPaper" + Random.Range(1, 5).ToString());
            currentPage = pageClick;
            currentPage.current = true;

            // Pages other than the clicked one shrink to 0.8 and go back to their own
            // baseSortingOrder. The clicked one grows back to 1 with sorting order 5, so it draws
            // on top.
            for (int i = 0; i < listPages.Count; i++) {
                if (listPages[i] != currentPage) {
                    listPages[i].transform.DOScale(0.8f, 0.2f).SetEase(Ease.OutCubic);
                    listPages[i].current = false;
                    listPages[i].group.sortingOrder = listPages[i].baseSortingOrder;
                }
                else {
                    listPages[i].transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
                    listPages[i].group.sortingOrder = 5;
                }

                // z depends only on list index, not on which page is current: Page1 -0.6, Page2
                // -0.475, Page3 -0.35, Page4 -0.225.
                listPages[i].transform.localPosition = new Vector3(listPages[i].transform.localPosition.x, listPages[i].transform.localPosition.y, -0.6f + i * 0.125f);
            }
        }
    }


    /// <summary>
    /// Affiche l'objet.
    /// </summary>
    public override void Show(bool canQuit = false) {
        base.Show(canQuit);

        R.get.audio.Play("LogbookPaper1");

        // Each page's col is switched back on every time the view opens; HideInstant switches them
        // off, so the two must stay paired.
        foreach (FocusCarnetPage_1 page in listPages) {
            page.col.enabled = true;
        }
    }

    /// <summary>
    /// Cache l'objet instantanément.
    /// </summary>
    public override void HideInstant() {
        base.HideInstant();

        foreach (FocusCarnetPage_1 page in listPages) {
            page.col.enabled = false;
        }
    }
}
