/*
 * Sammy's reactions to tokens, chosen by token name after a 0.01 s wait. The ice token can run a
 * one-time fire-lighting step before its dialog. The darkness token switches to a "_Lost" dialog
 * late in the level. Other tokens play their own dialog. A true CheckPath ends the coroutine
 * without EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class Sammy_6 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenIce":
                if (CheckPath(token)) yield break;

                // While okSammyFire is clear, step 0 plays and the dialog and mind mode are
                // hidden. The flag is then set, and after 3 s the scene's character notifications
                // are refreshed. Steps from 1 onward then play in both cases, so step 0 is never
                // repeated.
                if (!level6.okSammyFire)
                {
                    ShowDialog(token, 0);
                    yield return WaitForStep();

                    HideMindMode();
                    HideDialog();

                    level6.SetOkSammyFire();
                    yield return new WaitForSeconds(3);

                    parentScene.CheckPersoNotifs();
                }

                ShowDialogFrom(token, 1);
                yield return WaitForStep();
                break;

            case "TokenDarkness":
                // From TRYING_TO_SHOOT on, "_Lost" step 0 plays, the dialog and mind mode are
                // hidden, then steps from 1 onward play.
                if (level6.levelState >= Level6.TRYING_TO_SHOOT)
                {
                    if (CheckPath(token + "_Lost")) yield break;
                    
                    ShowDialog(token + "_Lost", 0);
                    yield return WaitForStep();
                    
                    HideDialog();
                    HideMindMode();
                    
                    ShowDialogFrom(token + "_Lost", 1);
                    yield return WaitForStep();
                    
                    // Guarded so SetOkPlan2Taina is only called while the flag is still false.
                    if (!level6.okPlan2Taina)
                    {
                        level6.SetOkPlan2Taina();
                    }
                }
                else
                {
                    if (CheckPath(token)) yield break;
                    
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;

            default:
                if (CheckPath(token)) yield break;
                
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }
        
        EndActionToken();
    }
}
