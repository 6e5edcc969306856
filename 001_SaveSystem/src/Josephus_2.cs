/*
 * Answers any token with its dialog after a 0.01-second wait. If CheckPath returns true the
 * coroutine ends at once and skips EndActionToken, which otherwise runs after the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Josephus_2 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (!CheckPath(token))
        {
            ShowDialogFrom(token);
            yield return WaitForStep();
        }
        else yield break;

        EndActionToken();
    }
}
