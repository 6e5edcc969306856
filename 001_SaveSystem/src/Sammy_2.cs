/*
 * Answers any token with that token's dialogue from entry 0, unless CheckPath(token) returns true,
 * in which case the coroutine stops without EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sammy_2 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (CheckPath(token))
            yield break;
        ShowDialogFrom(token, 0);
        yield return WaitForStep();

        EndActionToken();
    }
}
