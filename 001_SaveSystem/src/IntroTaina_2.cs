/*
 * Plays Taina's opening dialogue in level 2. Saving is paused, dialogue entries 0 to 9 play, the
 * scene sets Taina idle and hides her phone, then dialogue from entry 10 plays. Saving resumes
 * only after that, just before the level is raised to TAINA_INTRO_FINISHED.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Shapes;
using DG.Tweening;

public class IntroTaina_2 : InteractiveObject
{
    private TainaSceneLevel2 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = (TainaSceneLevel2)parentScene;
    }

    public override void Resolve()
    {
        //overrides
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        R.get.save.StopSaving("Waiting Taina to end intro");

        yield return new WaitForSeconds(0.75f);

        ShowDialogFromTo(0, 9);
        yield return WaitForStep();
        HideDialog();

        yield return new WaitForSeconds(0.5f);
        parentSceneType.SetTainaIdle();

        yield return new WaitForSeconds(0.75f);
        parentSceneType.TainaHidePhone();

        ShowDialogFrom(10);
        yield return WaitForStep();

        R.get.save.ContinueSaving("Taina ended intro");
        level2.SetState(Level2.TAINA_INTRO_FINISHED);

        EndAction();
    }
}
