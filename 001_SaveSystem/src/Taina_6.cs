/*
 * Taina's reactions to tokens, chosen by token name after a 0.01 s wait. The darkness and campfire
 * tokens, and the objective token in the DESTROYED state, run multi-step sequences with saving
 * stopped and resumed around them. In every branch CheckPath runs before StopSaving, so returning
 * early never leaves saving stopped. The final objective sequence closes Taina and sets
 * shouldExit. Other tokens play their own dialog.
 */
using System.Collections;
using UnityEngine;

public class Taina_6 : InteractiveCharacter
{
    private TainaSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel6;
        isOurson = true;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenDarkness":
                if (CheckPath(token)) yield break;
                
                R.get.save.StopSaving("Waiting TokenDarkness sequence to finish");
                
                // Steps 0 to 3 play first. Then the dialog and mind mode are hidden, and
                // SetTainaOnCrying triggers crying before DESTROYED. Step 4 onward plays 1 s
                // later.
                ShowDialogFromTo(token, 0, 3);
                yield return WaitForStep();
                
                HideDialog();
                HideMindMode();
                
                parentSceneType.SetTainaOnCrying();
                yield return new WaitForSeconds(1);
                
                ShowDialogFrom(token, 4);
                yield return WaitForStep();

                CompleteObjective("TainaDarkness");
                parentSceneType.SetTainaOnSittingIdle();
                
                R.get.save.ContinueSaving("");
                break;

            case "TokenObjective":
                // In DESTROYED, the "_Final" key plays, then a 1 s pause, EndTaina's trigger and a
                // 5 s wait before the island objective is completed. Before DESTROYED, the plain
                // objective dialog plays.
                if (level6.levelState == Level6.DESTROYED)
                {
                    if (CheckPath(token + "_Final")) yield break;
                    
                    R.get.save.StopSaving("Waiting TokenObjective sequence to finish");
                    
                    ShowDialogFrom(token + "_Final", 0);
                    yield return WaitForStep();
                    
                    HideMindMode();
                    HideDialog();
                    yield return new WaitForSeconds(1);
                    
                    parentSceneType.EndTaina();
                    yield return new WaitForSeconds(5);
                    
                    CompleteObjective("TainaIsland");
                    
                    R.get.save.ContinueSaving("");
                    
                    // Saving has already resumed when CloseTaina runs and shouldExit is set.
                    level6.CloseTaina();
                    
                    shouldExit = true;
                }
                else
                {
                    if (CheckPath(token)) yield break;
                    
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;
            
            case "TokenCampfire":
                if (CheckPath(token)) yield break;
                
                R.get.save.StopSaving("Waiting TokenCampfire sequence to finish");
                
                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                // The Taina flag is set before the check. Whichever of the Taina, Peter and
                // Woodruff flame flags is set last unlocks the flame token through
                // UnlockTokenSpecial with "Anirniq".
                level6.SetOkFlameTaina();

                if (level6.okFlameTaina && level6.okFlamePeter && level6.okFlameWoodruff)
                {
                    yield return new WaitForSeconds(0.3f);
                    UnlockTokenSpecial("TokenFlame", "", "Anirniq");
                    
                    yield return new WaitForSeconds(1.5f);
                }

                R.get.save.ContinueSaving("");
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
