/*
 * Handles tokens given to Taina in level 5. TokenThreeHunters records its use on the level.
 * TokenWallet shows a wallet focus between two dialog parts. TokenPhone branches on how far level
 * 5 has progressed. The crater version pauses saving and ends the level, the blank version only
 * plays dialog and a sound, and the first viewing completes the ViewFilm objective and may call
 * OpenPeter.
 */
using System.Collections;
using UnityEngine;

public class Taina_5 : InteractiveCharacter
{
    TainaSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        // isOurson is set before base.Init, so it is already true while the base initialisation
        // runs.
        isOurson = true;

        base.Init(_currentScene);

        parentSceneType = parentScene as TainaSceneLevel5;

        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {        
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenThreeHunters":

                if (CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                // Sammy_5 and Nuna_5 read this flag to choose their alternate TokenThreeHunters
                // dialog.
                level5.SetOkThreeHuntersOnTaina();

                break;

            case "TokenWallet":

                if (CheckPath(token)) yield break;

                ShowDialog(token, 0);
                yield return WaitForStep();

                HideDialog();
                HideMindMode();

                yield return new WaitForSeconds(0.4f);

                ShowFocus("Wallet");

                yield return new WaitForSeconds(0.4f);

                ShowDialogFrom(token, 1);
                yield return WaitForStep();

                HideFocus();

                break;

            case "TokenPhone":

                // The branches test levelState from the highest threshold down and rely on the
                // state constants being ordered. At or past PETER_CLOSED the crater ending plays;
                // at or past PETER_NUNA_PICTURE, the blank video; anything earlier is the first
                // viewing.
                if (level5.levelState >= Level5.PETER_CLOSED)
                {
                    if (CheckPath("TokenPhone_Crater")) yield break;

                    // The CheckPath exit comes before this call, so an early break never leaves
                    // saving stopped. Saving resumes only after the achievement and the 1 s wait,
                    // just before EndLevel.
                    R.get.save.StopSaving();

                    ShowDialogFromTo("TokenPhone_Crater", 0, 2);
                    yield return WaitForStep();

                    HideDialog();
                    HideMindMode();

                    yield return new WaitForSeconds(0.4f);

                    ShowFocus("PhoneCrater");

                    yield return new WaitForSeconds(0.6f);

                    ShowDialogFromTo("TokenPhone_Crater", 3, 8);
                    yield return WaitForStep();

                    HideFocus();

                    ShowDialogFrom("TokenPhone_Crater", 9);
                    yield return WaitForStep();

                    // End2 plays first only when TokenThreeHunters was not yet used on Sammy; End1
                    // always follows.
                    if (!level5.okThreeHuntersOnSammy)
                    {
                        ShowDialogFrom("TokenPhone_Crater_End2", 0);
                        yield return WaitForStep();
                    }

                    ShowDialogFrom("TokenPhone_Crater_End1", 0);
                    yield return WaitForStep();

                    HideDialog();

                    R.get.UnlockAchievement("INUA_ACH_9");
                    yield return new WaitForSeconds(1f);
                    R.get.save.ContinueSaving();

                    level5.EndLevel();

                    // shouldExit is set after EndLevel, yet EndActionToken below still runs
                    // because this method does not check the flag.
                    shouldExit = true;

                }
                else if (level5.levelState >= Level5.PETER_NUNA_PICTURE)
                {
                    if (CheckPath("TokenPhone_Blank")) yield break;

                    ShowDialogFromTo("TokenPhone_Blank", 0, 5);
                    yield return WaitForStep();

                    HideDialog();
                    HideMindMode();

                    yield return new WaitForSeconds(0.4f);

                    ShowFocus("PhoneBlank");

                    yield return new WaitForSeconds(0.6f);

                    ShowDialogFromTo("TokenPhone_Blank", 6, 11);
                    yield return WaitForStep();

                    HideFocus();

                    ShowDialogFromTo("TokenPhone_Blank", 12, 13);
                    yield return WaitForStep();

                    R.get.audio.Play("PhoneCut");

                    ShowDialogFrom("TokenPhone_Blank", 14);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) yield break;

                    // On the first viewing, the scene's phone prop is hidden before any dialog
                    // plays.
                    parentSceneType.HidePhone();

                    ShowDialogFromTo(token, 0, 3);
                    yield return WaitForStep();

                    HideDialog();
                    HideMindMode();

                    yield return new WaitForSeconds(0.4f);

                    ShowFocus("Phone");

                    yield return new WaitForSeconds(0.6f);

                    ShowDialogFrom(token, 4);
                    yield return WaitForStep();

                    HideDialog();
                    HideFocus();

                    CompleteObjective("ViewFilm");

                    // OpenPeter runs only while the state is still before PETER_OPENED. Otherwise
                    // the branch ends after the objective is completed.
                    if (level5.levelState < Level5.PETER_OPENED)
                    {
                        yield return new WaitForSeconds(0.6f);
                        level5.OpenPeter();

                        shouldExit = true;
                    }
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
