/*
 * Plays the level's opening dialogue. After 0.75 s it shows the dialogue from step 0 and waits for
 * it to finish, then sets okIntroPeter on the level before ending the action.
 */
using UnityEngine;
using System.Collections;

public class IntroPeter_4 : InteractiveObject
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
        yield return new WaitForSeconds(.75f);
        ShowDialogFrom(0);
        yield return WaitForStep();
        level4.SetOkIntroPeter();

        EndAction();
    }
}
