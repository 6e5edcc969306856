/*
 * Plays Jeffrey's responses to tokens. The archaeology token raises the pulley once, setting the
 * level state to PULLEY_UP between two parts of its dialog. Once the state is at or past
 * PULLEY_UP, that token only plays the _OkLift dialog, and any other token passes its own name to
 * ShowDialogFrom.
 */
using System.Collections;
using UnityEngine;

public class Jeffrey_1 : InteractiveCharacter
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
            #region Token TokenArchaeology
            case "TokenArchaeology":
                if (level1.levelState >= Level1.PULLEY_UP)
                {
                    if (CheckPath(token + "_OkLift")) yield break;
                    ShowDialogFrom(token + "_OkLift");
                    yield return WaitForStep();

                }
                else
                {
                    if (CheckPath(token)) yield break;
                    ShowDialogFromTo(token, 0, 6);
                    yield return WaitForStep();

                    // The state is checked again after the dialog wait. If it reached PULLEY_UP in
                    // the meantime, the lift sequence is skipped and only the dialog from 7 plays.
                    if (level1.levelState < Level1.PULLEY_UP)
                    {
                        // Init Pulley up
                        HideMindMode();
                        HideDialog();
                        parentSceneType.SetJeffreyActivate();
                        yield return new WaitForSeconds(0.75f);
                        level1.SetState(Level1.PULLEY_UP);
                        PlaySound("PulleyUp");
                        // Waits 2.75 seconds after the sound before the dialog resumes.
                        yield return new WaitForSeconds(1.9f + 0.85f);
                    }

                    ShowDialogFrom(token, 7);
                    yield return WaitForStep();

                }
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
