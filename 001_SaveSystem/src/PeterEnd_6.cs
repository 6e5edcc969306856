/*
 * Runs Peter's closing exchange in level 6. Init marks the character as ourson and empties its
 * hands. TokenBrokenCircle plays two dialog parts with the dialog and mind mode hidden between
 * them, then records the Peter ending. If the Peter, Woodruff and Taina endings are then all
 * recorded, it ends the level after two more seconds.
 */
using System.Collections;
using UnityEngine;

public class PeterEnd_6 : InteractiveCharacter
{
    AnirniqSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        parentSceneType = parentScene as AnirniqSceneLevel6;

        isOurson = true;

        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {        
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenBrokenCircle":

                if (CheckPath(token)) yield break;

                ShowDialog(token, 0);
                yield return WaitForStep();

                HideDialog();
                HideMindMode();

                yield return new WaitForSeconds(0.2f);

                ShowDialogFrom(token, 1);
                yield return WaitForStep();

                HideMindMode();
                HideDialog();

                level6.SetOkPeterEnding();

                yield return new WaitForSeconds(1f);
                // Only Peter's flag is set here, so this path ends the level only if the Woodruff
                // and Taina flags were already true.
                if (level6.okPeterEnding && level6.okWoodruffEnding && level6.okTainaEnding)
                {
                    yield return new WaitForSeconds(2f);

                    level6.EndLevel();
                    shouldExit = true;
                }

                break;

            default:
                
                if (CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                break;
        }

        // This runs even after EndLevel set shouldExit, because the flag is not checked here.
        EndActionToken();
    }
}
