/*
 * Keeps the interactive object that dialog steps and focus loss are forwarded to, and counts left
 * clicks during level play that hit nothing. Objects call HasClickedOnSomething from their click
 * handler, which Unity runs before LateUpdate in the same frame. With help set to 1, five missed
 * clicks in a row show the object notifications.
 */
using UnityEngine;

public class InteractionManager : MonoBehaviour
{
    [HideInInspector]
    public InteractiveObject currentInteraction;
    [HideInInspector]
    public int lastChoiceID;
    [HideInInspector]
    public string lastTokenChoiceID;
    [HideInInspector]
    public bool okClickedOnSomething;
    [HideInInspector]
    public int wrongClickCount;


    public void Init()
    {
        wrongClickCount = 0;
    }

    public void NextStep()
    {
        currentInteraction.NextStep();
    }

    public void HasQuitFocus()
    {
        currentInteraction.HasQuitFocus();
    }

    public void SetCurrentAction(InteractiveObject interaction)
    {
        currentInteraction = interaction;
    }

    public void HasClickedOnSomething()
    {
        okClickedOnSomething = true;
        // A click that lands on something resets the miss streak, so the five misses must be
        // consecutive.
        wrongClickCount = 0;
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0) && R.get.state == GameState.LEVEL
            && !R.get.level.freezeAction && !okClickedOnSomething && R.get.settings.settingsValues.help == 1)
        {
            wrongClickCount++;
            if (wrongClickCount >= 5)
            {
                wrongClickCount = 0;
                R.get.ui.ShowObjectNotifs();
            }
        }
        // Cleared at the end of every frame so the flag only covers the click of the current
        // frame.
        okClickedOnSomething = false;
    }
}
