/*
 * Answers any token after a 0.01 s wait. If CheckPath returns true, the coroutine stops without
 * calling EndActionToken; otherwise the token's dialog plays from step 0 before the token action
 * ends.
 */
using System.Collections;
using UnityEngine;

public class Henry_6 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);
        
        if (CheckPath(token)) yield break;
        {
            ShowDialogFrom(token, 0);
            yield return WaitForStep();
        }
        
        EndActionToken();
    }
}
