/*
 * Plays the level's opening phone call. After a sound and a pause it runs dialog 0 to 19 with two
 * scene changes in between, then the rest from 20. It finally raises the state to TAINA_OK_INTRO
 * and ends the action.
 */
using System.Collections;
using UnityEngine;

public class IntroTaina_1 : InteractiveObject
{
    TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel1;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.85f);

        R.get.audio.Play("TainaPhone");
        yield return new WaitForSeconds(5.1f);

        ShowDialogFromTo(0,18);
        yield return WaitForStep();
        parentSceneType.SetTainaIdle();
        ShowDialog(19);
        yield return WaitForStep();
        parentSceneType.TainaHidePhone();

        ShowDialogFrom(20);
        yield return WaitForStep();

        level1.SetState(Level1.TAINA_OK_INTRO);
        EndAction();
        yield return new WaitForSeconds(1);
        // The tutorial switches to TOKEN_ON one second after EndAction has been called.
        R.get.ui.tuto.SetState(Tuto.TOKEN_ON);
    }
}
