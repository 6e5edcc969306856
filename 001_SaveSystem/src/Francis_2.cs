/*
 * Plays the dialog for any token given to this character after a 0.01-second wait. When CheckPath
 * returns true it stops without calling EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Francis_2 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);
        if (CheckPath(token)) yield break;
        ShowDialogFrom(token);
        yield return WaitForStep();
        EndActionToken();
    }
}
