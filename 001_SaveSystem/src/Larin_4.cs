/*
 * Gives this character's replies to tokens. For "TokenTent" the key switches to "TokenTent_Opened"
 * once level4.okTentOpen is set, and any other token uses its own name as the key. A true
 * CheckPath exits early and skips EndActionToken; otherwise the dialogue is awaited before the
 * action ends.
 */
using UnityEngine;
using System.Collections;

public class Larin_4 : InteractiveCharacter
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
