/*
 * Plays Alan's responses when a token is used on him, as a coroutine driven by the level state
 * kept in Level1. The report token runs a one-time boarding sequence that moves Taina onto the
 * boat and raises the state to TAINA_ON_BOAT. After that, the same token only plays its alternate
 * dialog, and any other token passes its own name to ShowDialogFrom.
 */
using System.Collections;
using UnityEngine;

public class Alan_1 : InteractiveCharacter
{
    TainaSceneLevel1 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        // The as cast leaves parentSceneType null when the parent scene is not a TainaSceneLevel1.
        parentSceneType = parentScene as TainaSceneLevel1;
    }



    #region Tokens
    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            #region Token Report
            case "TokenReport":
                if (level1.levelState >= Level1.TAINA_ON_BOAT)
                {
                    // When CheckPath returns true the coroutine ends here, so EndActionToken at
                    // the bottom is not reached on this path.
                    if (CheckPath(token + "_Alt")) yield break;
                    ShowDialogFrom(token + "_Alt");
                    yield return WaitForStep();
                }
                else 
                {
                    if (CheckPath(token)) yield break;
                    ShowDialogFromTo(token, 0, 3);
                    yield return WaitForStep();
                    parentSceneType.SetAlanIdle();

                    ShowDialogFromTo(token, 4, 11);
                    yield return WaitForStep();
                    ShowDialog(token, 12);
                    parentSceneType.AnchorZodiac();
                    yield return WaitForStep();

                    HideDialog();
                    yield return new WaitForSeconds(0.75f);
                    parentSceneType.SetTainaClimb();

                    // Waits 9.6 seconds in total after the climb starts before the state is
                    // raised.
                    yield return new WaitForSeconds(6.1f + 2.5f + 1);

                    // Raising the state here makes every later use of this token take the _Alt
                    // branch above.
                    level1.SetState(Level1.TAINA_ON_BOAT);

                    CompleteObjective("BoardShip");
                    parentSceneType.ReleaseZodiac();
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
