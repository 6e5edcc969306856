/*
 * Answers every token the same way: unless CheckPath stops it, it passes the token name to
 * ShowDialogFrom, waits for the dialog and ends the token action.
 */
using System.Collections;
using UnityEngine;

public class Sammy_1 : InteractiveCharacter
{
    TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel1;
    }

    #region Tokens
    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (CheckPath(token)) yield break;
        ShowDialogFrom(token);
        yield return WaitForStep();


        EndActionToken();
    }
    #endregion
}
