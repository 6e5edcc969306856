/*
 * Gives this character's replies to tokens in Peter's scene. ResolveTokenCoroutine picks a
 * dialogue key: "TokenTent" maps to "TokenTent_Opened" once level4.okTentOpen is set, and every
 * other token uses its own name. When CheckPath returns true the coroutine stops without calling
 * EndActionToken. Otherwise the chosen dialogue plays from step 0 to its end and the token action
 * is closed.
 */
using UnityEngine;
using System.Collections;

public class John_4 : InteractiveCharacter
{
    PeterSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel4;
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
