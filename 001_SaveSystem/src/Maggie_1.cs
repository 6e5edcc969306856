/*
 * Plays Maggie's responses to tokens. The cans token unlocks an achievement between its first
 * dialog step and the rest, and any other token passes its own name to ShowDialogFrom.
 */
using System.Collections;
using UnityEngine;

public class Maggie_1 : InteractiveCharacter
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

        switch (token)
        {
            #region Token TokenCans
            case "TokenCans":
                if (CheckPath(token)) yield break;
                ShowDialog(token, 0);
                yield return WaitForStep();

                // Reached only after dialog 0 has been stepped through. If CheckPath stopped the
                // coroutine above, no achievement is unlocked.
                R.get.UnlockAchievement("INUA_ACH_2");

                ShowDialogFrom(token, 1);
                yield return WaitForStep();
                break;
            #endregion

            #region Default
            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
                #endregion
        }

        EndActionToken();
    }
    #endregion
}
