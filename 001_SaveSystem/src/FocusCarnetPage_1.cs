using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// A clickable page of a notebook focus; clicks go to the parent focus two levels up (FocusCarnet_1,
/// FocusCrane_1 or FocusArtefacts_2).
/// </summary>
public class FocusCarnetPage_1 : MonoBehaviour
{
    [HideInInspector]
    public BoxCollider col;

    [HideInInspector]
    public SortingGroup group;

    [HideInInspector]
    public int baseSortingOrder;

    Focus parentFocus;

    [HideInInspector]
    public bool current = false;

    public void Init()
    {
        col = transform.GetComponent<BoxCollider>();
        group = transform.GetComponent<SortingGroup>();
        // The collider starts disabled, so the page ignores clicks until it is enabled.
        col.enabled = false;
        parentFocus = transform.parent.parent.GetComponent<Focus>();
        baseSortingOrder = group.sortingOrder;
    }

    void OnMouseDown()
    {
        // In LEVEL state the click is reported first so the interaction manager sees it as used.
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }

        parentFocus.ClickPage(this);
    }

    protected virtual void OnMouseOver()
    {
        // The click cursor is shown only over pages that are not the current one.
        if (!current)
        {
            R.get.SetCursorClick();
        }
    }

    protected virtual void OnMouseExit()
    {
        R.get.SetCursorBase();
    }
}
