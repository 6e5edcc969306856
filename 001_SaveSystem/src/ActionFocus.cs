using UnityEngine;

/// <summary>
/// Clickable spot of a Focus close-up. A click hands actionID to the focus, which passes it on to
/// the object that opened the focus.
/// </summary>
public class ActionFocus : MonoBehaviour
{
    public string actionID;

    private Focus focus;
    private Collider col;

    /// <summary>
    /// Cleared by Deactivate, so ActivateCollider does not bring back an action that was turned off.
    /// </summary>
    private bool active;

    public void Init()
    {
        col = transform.GetComponent<Collider>();
    }

    public void Setup(Focus _focus)
    {
        focus = _focus;
    }

    public void Activate()
    {
        active = true;
        col.enabled = true;
    }

    public void Deactivate()
    {
        active = false;
        col.enabled = false;
    }

    /// <summary>
    /// Gives back the click after an action has run, only to actions still active.
    /// </summary>
    public void ActivateCollider()
    {
        col.enabled = active;
    }

    public void DeactivateCollider()
    {
        col.enabled = false;
    }

    private void OnMouseDown()
    {
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }

        focus.ActionFromFocus(actionID);
    }

    private void OnMouseOver()
    {
        R.get.SetCursorClick();
    }

    private void OnMouseExit()
    {
        R.get.SetCursorBase();
    }
}
