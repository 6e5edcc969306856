/*
 * Plays intro dialogs tied to this object, chosen from the level5 state, the scene's current plan
 * ID and one-shot flags. The opening intro plays only once. After it, at most one of the
 * state-specific scenes in the else-if chain plays per resolve, so on a first visit both can play
 * in one call. Each flag is set only after its dialog step completes, so a scene that is stopped
 * early stays unflagged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroPeter_5 : InteractiveObject
{
    private PeterSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel5;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        if(level5.okIntroPeter == false)
        {
            yield return new WaitForSeconds(0.75f);
            ShowDialogFrom(0);
            yield return WaitForStep();
            level5.SetOkIntroPeter();
        }

        // These tests use ==, so each scene matches one exact state. Plan IDs 1 and 3 split a
        // single state into different scenes, as PETER_PETER_BACK does below.
        if(level5.levelState == Level5.PETER_PETER_MOVED && parentSceneType.currentPlanID == 1 && level5.okIntroPeterLeft == false)
        {
            yield return new WaitForSeconds(0.75f);
            ShowDialogFrom("PeterLeft", 0);
            yield return WaitForStep();
            level5.SetOkIntroPeterLeft();
        }
        else if(level5.levelState == Level5.PETER_NUNA_BACK && parentSceneType.currentPlanID == 3 && level5.okIntroPeterNuna == false)
        {
            // The Nuna dialog is split around SetPeterOnScared, so the scene change happens after
            // its first entry and before the rest.
            yield return new WaitForSeconds(0.75f);
            ShowDialog("Nuna", 0);
            yield return WaitForStep();
            HideDialog();
            parentSceneType.SetPeterOnScared();
            yield return new WaitForSeconds(0.75f);
            ShowDialogFrom("Nuna", 1);
            yield return WaitForStep();
            level5.SetOkIntroPeterNuna();
        }
        else if(level5.levelState == Level5.PETER_PETER_BACK && parentSceneType.currentPlanID == 3 && level5.okIntroPeterAlone == false)
        {
            yield return new WaitForSeconds(0.75f);
            ShowDialogFrom("PeterAlone", 0);
            yield return WaitForStep();
            level5.SetOkIntroPeterAlone();
        }
        else if(level5.levelState == Level5.PETER_PETER_BACK && parentSceneType.currentPlanID == 1 && level5.okIntroMilitaryLeaving == false)
        {
            yield return new WaitForSeconds(0.75f);
            ShowDialogFrom("MilitaryLeaving", 0);
            yield return WaitForStep();
            level5.SetOkIntroMilitaryLeaving();
        }
        else if (level5.levelState == Level5.PETER_PETER_ALONE && parentSceneType.currentPlanID == 3 && level5.okIntroPeterEnding == false)
        {
            yield return new WaitForSeconds(0.75f);
            ShowDialogFrom("Ending", 0);
            yield return WaitForStep();
            HideDialog();
            // The ending completes the objective, calls ClosePeter and sets shouldExit. EndAction
            // still runs below.
            yield return new WaitForSeconds(1f);
            CompleteObjective("StealCamera");
            level5.ClosePeter();
            shouldExit = true;
        }

        EndAction();
    }
}
