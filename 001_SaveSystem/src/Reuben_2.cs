/*
 * Answers tokens with dialog. For TokenWind it plays the dialog from 0 to 1, unlocks achievement
 * "INUA_ACH_4" and then plays from 2, so the achievement fires between the two parts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reuben_2 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token != null && token == "TokenWind")
        {
            if (!CheckPath(token))
            {
                ShowDialogFromTo(token, 0,1);
                yield return WaitForStep();
                // Reached only when CheckPath returned false, after the first part has finished.
                R.get.UnlockAchievement("INUA_ACH_4");
                ShowDialogFrom(token,2);  
                yield return WaitForStep();
            }
            else yield break;
        }
        else
        {
            if (!CheckPath(token))
            {
                ShowDialogFrom(token);
                yield return WaitForStep();
            }
            else yield break;
        }

        EndActionToken();
    }
}
