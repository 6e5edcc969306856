/*
 * Plays the intro dialog from index 0 after a 0.75-second delay. It then sets the level state to
 * WOODRUFF_INTRO and hides the dialog before ending the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroWoodruff_2 : InteractiveObject
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.75f);

        ShowDialogFrom(0);
        yield return WaitForStep();

        level2.SetState(Level2.WOODRUFF_INTRO);
        HideDialog();

        EndAction();
    }
}
