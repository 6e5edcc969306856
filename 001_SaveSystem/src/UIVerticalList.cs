/*
 * Stacks its active children vertically, centred on its own origin, and shows or hides them one by
 * one. RepositionChildren runs on enable (also in the editor because of ExecuteAlways) and on
 * Init, and stores the active children it placed. The show and hide coroutines walk that stored
 * list, top to bottom for showing and bottom to top for hiding. Every public show or hide call
 * first stops running coroutines, so two sequences never interleave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteAlways]
public class UIVerticalList : MonoBehaviour, IShowable, IShowableSlow, IHideableInstant, IHideable
{
    public float space = 1f;
    private List<Transform> activeChildList;
    void OnEnable()
    {
        RepositionChildren();
    }


    public void Init()
    {
        RepositionChildren();
    }

    void RepositionChildren()
    {
        activeChildList = GetActiveChildList();
        int totalElements = activeChildList.Count;
        // Both branches give (n - 1) * 0.5 * space. Three children with space 1 land at 1, 0 and
        // -1, two land at 0.5 and -0.5, and with none the loop does nothing.
        float currentY = totalElements % 2 == 0 ? (totalElements - 1) * 0.5f * space : (totalElements - 1) * 0.5f * space;
        for (int i = 0; i < activeChildList.Count; i++)
        {
            activeChildList[i].localPosition = activeChildList[i].localPosition.WithY(currentY - (i * space));
        }
    }

    List<Transform> GetActiveChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform currentTransform = transform.GetChild(i);
            // Inactive children are left out, so they take no slot and are skipped by show and
            // hide until the list is rebuilt.
            if (currentTransform.gameObject.activeInHierarchy)
            {
                list.Add(currentTransform);
            }
        }
        return list;
    }

    public void Show()
    {
        StopAllCoroutines();
        StartCoroutine(ShowFromTopToBottom(0.02f));
    }

    public void ShowSlow()
    {
        StopAllCoroutines();
        StartCoroutine(ShowFromTopToBottom(0.05f));
    }

    IEnumerator ShowFromTopToBottom(float delayBetweenItems)
    {
        for (int i = 0; i < activeChildList.Count; i++)
        {
            if (activeChildList[i].TryGetComponent(out IShowableSlow item))
            {
                item.ShowSlow();
                // The delay only follows items that were shown; children without IShowableSlow are
                // logged and skipped without waiting.
                yield return new WaitForSeconds(delayBetweenItems);
            }
            else
            {
                Debug.Log("Can't ShowSlow() " + activeChildList[i].name + " because is not IShowableSlow");
            }
        }
    }

    public void HideInstant()
    {
        StopAllCoroutines();

        for (int i = 0; i < activeChildList.Count; i++)
        {
            if (activeChildList[i].TryGetComponent(out IHideableInstant item))
            {
                item.HideInstant();
            }
            else
            {
                Debug.Log("Can't HideInstant() " + activeChildList[i].name + " because is not IHideableInstant");
            }
        }
    }


    public void Hide()
    {
        StopAllCoroutines();
        StartCoroutine(HideFromBottomToTop(0.02f));
    }

    public void HideFast()
    {
        StopAllCoroutines();
        StartCoroutine(HideFromBottomToTop());
    }
    IEnumerator HideFromBottomToTop(float delay = 0f)
    {
        for (int i = activeChildList.Count - 1; i >= 0; i--)
        {
            if (activeChildList[i].TryGetComponent(out IHideable item))
            {
                item.Hide();
                yield return new WaitForSeconds(delay);
            }
            else
            {
                Debug.Log("Can't Hide() " + activeChildList[i].name + " because is not IHideable");
            }
        }
    }


}
