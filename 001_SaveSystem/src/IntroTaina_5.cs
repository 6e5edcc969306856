/*
 * Plays Taina's intro for level 5. In the BASE state it runs the default dialog and moves to
 * TAINA_OK_INTRO. In any other state it waits another 0.75 s, runs the Nuna dialog and moves to
 * TAINA_OK_INTRO_NUNA. Either way the action then ends.
 */
using System.Collections;
using UnityEngine;

public class IntroTaina_5 : InteractiveObject
{
    /* VARIABLES */

    TainaSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as TainaSceneLevel5;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {       
        yield return new WaitForSeconds(0.01f);

        if(level5.levelState == Level5.BASE)
        {
            ShowDialogFrom(0);
            yield return WaitForStep();

            level5.SetState(Level5.TAINA_OK_INTRO);
        }
        else
        {
            yield return new WaitForSeconds(0.75f);

            ShowDialogFrom("Nuna", 0);
            yield return WaitForStep();

            level5.SetState(Level5.TAINA_OK_INTRO_NUNA);
        }

        EndAction();
    }
}
