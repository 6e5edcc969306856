/*
 * Drives Peter's reactions to tokens and to the sign focus in level 4. ResolveTokenCoroutine
 * branches on the token and on Level4 state (okCameraPeter, okFilmsPeter, okTentOpen,
 * currentPattern, currentTree) to pick a dialogue key. Some branches also advance the level:
 * opening the suitcase and taking the camera, finding the films, starting the officer mission,
 * opening Woodruff's scene or closing Peter's. The long scripted branches run between StopSaving
 * and ContinueSaving. The petroglyph ending opens a focus whose "Sign" action is handled by
 * ResolveFocusCoroutine, and the two share okSign.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Peter_4 : InteractiveCharacter
{
    /// <summary>
    /// Guards the sign focus so its glow and dialogue run at most once. The petroglyph ending
    /// clears it right after ShowFocus("Symbol"), and ResolveFocusCoroutine sets it.
    /// </summary>
    bool okSign;
    PeterSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        // isOurson is set before base.Init, so the base initialisation already sees it.
        isOurson = true;
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel4;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        // Cleared at the start of every token so that a value left by an earlier run cannot carry
        // over. Only the petroglyph ending and the first rock observation set it again.
        shouldExit = false;
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenSuitcase")
        {
            // Four exclusive cases cover every combination of the camera and films flags. Only the
            // two cases without the camera play the scripted suitcase sequence.
            if(level4.okCameraPeter && level4.okFilmsPeter)
            {
                if (CheckPath("TokenSuitcase_OkCameraAndFilms")) yield break;
                ShowDialogFrom("TokenSuitcase_OkCameraAndFilms", 0);
                yield return WaitForStep();
            }
            else if (level4.okCameraPeter && !level4.okFilmsPeter)
            {
                if (CheckPath("TokenSuitcase_OkCamera")) yield break;
                ShowDialogFrom("TokenSuitcase_OkCamera", 0);
                yield return WaitForStep();
            }
            else if (!level4.okCameraPeter && level4.okFilmsPeter)
            {
                if (CheckPath("TokenSuitcase_OkFilms")) yield break;
                // Pauses saving until ContinueSaving at the end of this branch.
                R.get.save.StopSaving("");
                // Only step 0 is shown here. Steps 1 to 2 play after the camera is taken, and step
                // 3 onward plays after the focus is hidden.
                ShowDialog("TokenSuitcase_OkFilms", 0);
                yield return WaitForStep();
                //fonce vers la cache
                HideDialog();
                HideMindMode();
                yield return new WaitForSeconds(0.35f);
                // The suitcase is opened in the scene before SetOkCameraPeter shows the camera.
                level4.scenePeter.OpenSuitcase();
                yield return new WaitForSeconds(0.45f);
                ShowFocus("Camera");
                yield return new WaitForSeconds(0.45f);
                //ouvre la cache + prend la caméra
                level4.SetOkCameraPeter();
                ShowDialogFromTo("TokenSuitcase_OkFilms", 1, 2);
                yield return WaitForStep();
                HideDialog();
                HideFocus();
                yield return new WaitForSeconds(0.35f);
                //suite dialogue
                ShowDialogFrom("TokenSuitcase_OkFilms", 3);
                yield return WaitForStep();
                CompleteObjective("FindCamera");
                R.get.save.ContinueSaving("");
            }
            else if (!level4.okCameraPeter && !level4.okFilmsPeter)
            {
                // Runs the same sequence as the films-only case, keyed by the plain token name,
                // and also ends by completing FindCamera.
                if (CheckPath(token)) yield break;
                R.get.save.StopSaving("");
                ShowDialog(token, 0);
                yield return WaitForStep();
                //fonce vers la cache
                HideDialog();
                HideMindMode();
                yield return new WaitForSeconds(0.35f);
                level4.scenePeter.OpenSuitcase();
                yield return new WaitForSeconds(0.45f);
                ShowFocus("Camera");
                yield return new WaitForSeconds(0.45f);
                //ouvre la cache + prend la caméra
                level4.SetOkCameraPeter();
                ShowDialogFromTo(token, 1, 2);
                yield return WaitForStep();
                HideDialog();
                HideFocus();
                yield return new WaitForSeconds(0.35f);
                //suite dialogue
                ShowDialogFrom(token, 3);
                yield return WaitForStep();
                CompleteObjective("FindCamera");
                R.get.save.ContinueSaving("");
            }
        }
        else if (token == "TokenTent")
        {   
            // Having the films already takes priority over the tent state, so this reply wins even
            // when the tent is open.
            if (level4.okFilmsPeter)
            {
                if (CheckPath("TokenTent_OkFilms")) yield break;
                ShowDialogFrom("TokenTent_OkFilms", 0);
                yield return WaitForStep();
            }
            else if (!level4.okFilmsPeter && level4.okTentOpen)
            {
                // The opened tent yields the films. After its dialogue the okFilmsPeter flag is
                // set and the FindFilms objective is completed, so the next tent use takes the
                // branch above.
                if (CheckPath("TokenTent_Opened")) yield break;
                ShowDialogFrom("TokenTent_Opened", 0);
                yield return WaitForStep();
                level4.SetOkFilmsPeter();
                CompleteObjective("FindFilms");
            }
            else
            {
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
            }
        }
        else if(token == "TokenGeiger")
        {
            if(level4.okCameraPeter && level4.okFilmsPeter)
            {
                // With both items found, steps 0 to 4 play, then SetOkPeterMissionOfficer opens
                // the plans, then steps 5 onward play. The Tent and Suitcase tokens are locked
                // afterwards, and all of this runs with saving paused.
                if (CheckPath("TokenGeiger_OkBoth")) yield break;
                R.get.save.StopSaving("");
                ShowDialogFromTo("TokenGeiger_OkBoth", 0, 4);
                yield return WaitForStep();
                HideDialog();
                HideMindMode();
                yield return new WaitForSeconds(0.3f);
                level4.SetOkPeterMissionOfficer();
                yield return new WaitForSeconds(0.3f);
                ShowDialogFrom("TokenGeiger_OkBoth", 5);
                yield return WaitForStep();
                CompleteObjective("FuelDefiance");
                LockToken("Tent");
                LockToken("Suitcase");
                R.get.save.ContinueSaving("");
            }
            else if (level4.okCameraPeter)
            {
                // Checked after the both-items case, so this branch only matches the camera
                // without the films. The next branch likewise matches only the films without the
                // camera.
                if (CheckPath("TokenGeiger_OkCamera")) yield break;
                ShowDialogFrom("TokenGeiger_OkCamera", 0);
                yield return WaitForStep();
            }
            else if (level4.okFilmsPeter)
            {
                if (CheckPath("TokenGeiger_OkFilms")) yield break;
                ShowDialogFrom("TokenGeiger_OkFilms", 0);
                yield return WaitForStep();
            }
            else
            {
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
            }
        }
        else if (token == "TokenPetroglyphs")
        {
            // The ending needs both the "Rudder" pattern and tree 2; the next two branches catch a
            // match on only one of them. For example, any other pattern with tree 2 picks
            // TokenPetroglyphs_TreeOk.
            if(level4.currentPattern == "Rudder" && level4.currentTree == 2)
            {
                //vous reconnaissez la symbole, montez sur la souche qui a été choisie
                if (CheckPath("TokenPetroglyphs_Ending")) yield break;
                ShowDialog("TokenPetroglyphs_Ending", 0);
                yield return WaitForStep();
                HideDialog();
                HideMindMode();
                yield return new WaitForSeconds(0.3f);
                ShowFocus("Symbol");
                // Reset after ShowFocus so that the "Sign" focus action can run its glow and
                // dialogue once in ResolveFocusCoroutine.
                okSign = false;
                // Waits until the focus is quit, which ResolveFocusCoroutine does after steps 1 to
                // 2. The dialogue then continues from step 3.
                yield return WaitForQuitFocus();
                yield return new WaitForSeconds(0.3f);
                ShowDialogFrom("TokenPetroglyphs_Ending", 3);
                yield return WaitForStep();
                HideDialog();
                R.get.UnlockAchievement("INUA_ACH_7");
                yield return new WaitForSeconds(0.5f);
                CompleteObjective("SeeSign");
                // Closing Peter's scene also sets Woodruff's scene on fire and shows the map.
                level4.ClosePeter();
                // The scene is closing, so EndActionToken below only hides the dialogue and saves.
                shouldExit = true;
            }
            else if (level4.currentPattern != "Rudder" && level4.currentTree == 2)
            {
                //Peter : "Ce n'est pas la bonne souche"
                if (CheckPath("TokenPetroglyphs_TreeOk")) yield break;
                ShowDialogFrom("TokenPetroglyphs_TreeOk", 0);
                yield return WaitForStep();
            }
            else if (level4.currentPattern == "Rudder" && level4.currentTree != 2)
            {
                //Peter : "Ce n'est pas la bonne gravure, revenons vers le lac"
                if (CheckPath("TokenPetroglyphs_CarvingOk")) yield break;
                ShowDialogFrom("TokenPetroglyphs_CarvingOk", 0);
                yield return WaitForStep();
            }
            else if (level4.currentTree > 0 )
            {
                //Peter : "Il nous faut retourner vers le lac avec Woody."
                if (CheckPath("TokenPetroglyphs_PeterAlone")) yield break;
                ShowDialogFrom("TokenPetroglyphs_PeterAlone", 0);
                yield return WaitForStep();
            }
            else
            {
                //Peter : "Il faut étudier cette gravure en profondeur"
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                // Only the first observation, before Woodruff's scene is open, completes
                // ObserveRock and opens that scene. Later observations just replay the dialogue.
                if(!level4.okOpenedWoodruff)
                {
                    HideDialog();
                    HideMindMode();
                    yield return new WaitForSeconds(0.8f);
                    CompleteObjective("ObserveRock");
                    level4.OpenWoodruff();
                    shouldExit = true;
                }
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

    /// <summary>
    /// Only the "Sign" action, and only while okSign is false, shows the symbol glow, plays steps 1
    /// to 2 of the ending dialogue and then quits the focus itself. Any other action, or a repeat,
    /// ends through EndActionFocus instead.
    /// </summary>
    public override IEnumerator ResolveFocusCoroutine(string idActionFocus)
    {
        bool hasQuit = false;
        yield return new WaitForSeconds(0.01f);

        if (idActionFocus == "Sign" && !okSign)
        {
            okSign = true;
            parentSceneType.ShowSymbolGlow();
            yield return new WaitForSeconds(1.75f);
            ShowDialogFromTo("TokenPetroglyphs_Ending", 1, 2);
            yield return WaitForStep();
            HideDialog();
            yield return new WaitForSeconds(0.3f);
            QuitFocus();
            hasQuit = true;
        }

        // QuitFocus and EndActionFocus are exclusive: once the focus has been quit here,
        // EndActionFocus is skipped.
        if (!hasQuit) EndActionFocus();
    }
}
