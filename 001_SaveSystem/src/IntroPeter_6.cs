/*
 * Plays Peter's intro sequences under the same two conditions PeterSceneLevel6.EndEnterPlan uses
 * to resolve "Intro". The first visit runs the opening dialog. A visit to plan 1 once the level is
 * DESTROYED runs the "Boom" dialog once. Each branch sets its Level6 flag so it does not replay,
 * and any other case just ends the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroPeter_6 : InteractiveObject
{
    PeterSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.85f);

        if (!level6.okIntroPeter)
        {
            ShowDialogFromTo(0, 3);
            yield return WaitForStep();

            parentSceneType.dicoCharacters["Nuna"].animator.SetTrigger("SetOnCareful2");
            parentSceneType.currentPlan.StopAmbiance(0);
            parentSceneType.currentPlan.PlayAmbiance(1);

            ShowDialogFrom(4);
            yield return WaitForStep();

            level6.SetOkIntroPeter();
        }
        else if (level6.levelState == Level6.DESTROYED
                 && !level6.okIntroPeterDestroyed && parentSceneType.currentPlanID == 1)
        {
            R.get.save.StopSaving("Waiting IntroPeterDestroyed sequence to finish");

            ShowDialogFrom("Boom", 0);
            yield return WaitForStep();

            level6.SetOkIntroPeterDestroyed();

            R.get.save.ContinueSaving();
        }

        EndAction();
    }
}
