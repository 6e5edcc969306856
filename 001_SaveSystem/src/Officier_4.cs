/*
 * Maps tokens to dialogue keys for this character. "TokenTent" plays "TokenTent_Opened" once
 * level4.okTentOpen is set and its own key before that; every other token plays the dialogue named
 * after it, from step 0. Each reply waits on WaitForStep, so the token action closes only after
 * the dialogue has finished.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Standard replies. EndActionToken is always reached unless CheckPath returns true.
/// </summary>
public class Officier_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenTent")
        {
            if (level4.okTentOpen)
            {
                if (CheckPath("TokenTent_Opened")) yield break;
                ShowDialogFrom("TokenTent_Opened", 0);
                yield return WaitForStep();
            }
            else
            {
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
            }
        }
        else
        {
            if (CheckPath(token)) yield break;
            ShowDialogFrom(token, 0);
            yield return WaitForStep();
        }

        EndActionToken();

    }
}
