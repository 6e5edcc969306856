/*
 * Reuben's reactions to tokens, chosen by token name after a 0.01 s wait. The flame token runs the
 * cannon cutscene that moves the level to its Destruction state. The cannon and materiel tokens
 * switch to other dialog keys depending on level progress. Any other token plays its own dialog.
 * In every branch, a true CheckPath ends the coroutine at once without EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class Reuben_6 : InteractiveCharacter
{
    private WoodruffSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel6;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenFlame":
                if (CheckPath(token)) yield break;

                parentSceneType.dicoCharacters["Reuben"].animator.SetTrigger("SetOnFireTry");
                
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                
                HideDialog();
                HideMindMode();
                
                parentSceneType.dicoCharacters["Reuben"].animator.SetTrigger("SetOnCoverEar");
                // Reuben covers his ears while the Woodruff track fades over 0.75 s; the cannon
                // sound follows 1 s later.
                R.get.audio.FadeOutAndStop("Woodruff", 0.75f);
                
                yield return new WaitForSeconds(1f);
                
                R.get.audio.Play("Cannon");
                
                yield return new WaitForSeconds(2.1f);
                
                // The overlay is shown with white off and a duration argument of 0. The state
                // changes 0.75 s later, and after another 0.75 s the overlay is hidden over 5.
                R.get.ui.SetOverlayWhite(false);
                R.get.ui.ShowOverlay(false, 0);
                yield return new WaitForSeconds(0.75f);
                // SetState takes the Destruction enum value cast to int.
                level6.SetState((int)Level6.LevelState.Destruction);
                
                yield return new WaitForSeconds(0.75f);
                
                R.get.ui.HideOverlay(false, 5);
                CompleteObjective("ReubenFire");
                R.get.UnlockAchievement("INUA_ACH_11");
                
                yield return new WaitForSeconds(4);
                
                // After a 4 s hold, the scene button gets its notification set.
                R.get.ui.buttonScene.SetNotif(true, true);
                break;
            
            case "TokenCannon":
                // From TRYING_TO_SHOOT on, the "_NoFire" key is both checked and played instead of
                // the plain token key.
                if (level6.levelState >= Level6.TRYING_TO_SHOOT)
                {
                    if (CheckPath(token + "_NoFire")) yield break;

                    ShowDialogFrom(token + "_NoFire", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) yield break;
                
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;
            
            case "TokenMateriel":
                // The first materiel dialog sets okReubenMateriel, so every later use of this
                // token plays the "_TinderBox" variant.
                if (level6.okReubenMateriel)
                {
                    if (CheckPath(token + "_TinderBox")) yield break;
                    
                    ShowDialogFrom(token + "_TinderBox", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) yield break;
                    
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                    
                    level6.SetOkReubenMateriel();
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
