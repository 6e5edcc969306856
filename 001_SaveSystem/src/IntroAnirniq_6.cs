/*
 * After a 0.85 s delay, the intro does something only when level 6 is in the ENDING state. It then
 * shows the dialog, waits for it, unlocks an achievement and moves the level to ENDING_OK_INTRO.
 * In every other state it just ends the action.
 */
using System.Collections;
using UnityEngine;

public class IntroAnirniq_6 : InteractiveObject
{
    /* VARIABLES */

    AnirniqSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as AnirniqSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {        
        yield return new WaitForSeconds(0.85f);

        if (level6.levelState == Level6.ENDING)
        {
            ShowDialogFrom(0);
            yield return WaitForStep();

            R.get.UnlockAchievement("INUA_ACH_12");
            level6.SetState(Level6.ENDING_OK_INTRO);
        }

        EndAction();
    }
}
