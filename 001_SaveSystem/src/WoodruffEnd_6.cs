/*
 * Handles tokens given to Woodruff in the Anirniq ending scene, and Init empties his hands.
 * TokenBrokenCircle plays a two-part dialog and sets Woodruff's ending flag, which also starts his
 * end-game animation. A second later, the level ends if Peter's and Taina's flags are also set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodruffEnd_6 : InteractiveCharacter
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
                {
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

                    level6.SetOkWoodruffEnding();
                    yield return new WaitForSeconds(1);
                    // Only when all three ending flags are true does this wait 2 s, call EndLevel
                    // and set shouldExit. Otherwise the token action just ends.
                    if (level6.okPeterEnding && level6.okWoodruffEnding && level6.okTainaEnding)
                    {
                        yield return new WaitForSeconds(2);
                        level6.EndLevel();
                        shouldExit = true;
                    }
                }

                break;

            default:
                {
                    if (CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }

                break;
        }

        EndActionToken();
    }
}
