using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reply-only character: each token plays its dialogue from line 0.
/// </summary>
public class YungNuna_6 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        // CheckPath returning true ends the coroutine before EndActionToken runs.
        if (CheckPath(token)) yield break;

        ShowDialogFrom(token, 0);
        yield return WaitForStep();

        EndActionToken();
    }
}
