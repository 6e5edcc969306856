/*
 * Handles tokens used on this character, choosing dialog by token and level5 state. A true
 * CheckPath result ends the coroutine before EndActionToken and before any flag below is set.
 * TokenMeteorite and TokenAnchor record okMeteoriteOnNuna and okAnchorOnNuna, and TokenAnchor
 * reads both to pick its dialog. The order in which the two tokens are used therefore changes what
 * is shown. Init calls EmptyHands after base initialization.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YoungNuna_5 : InteractiveCharacter
{
    private PeterSceneLevel5 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel5;

        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);
        switch (token)
        {
            case "TokenCamera":
                // Unlike the other tokens here, the camera uses >=, so PETER_PETER_BACK and every
                // state compared greater get the Back variant.
                if (level5.levelState >= Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenCamera_Back")) { yield break; }
                    ShowDialogFrom("TokenCamera_Back", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;

            case "TokenMeteorite":
                // Exact PETER_PETER_BACK gives the alone variant without setting the flag. Every
                // other state plays the plain dialog and sets okMeteoriteOnNuna.
                if (level5.levelState == Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenMeteorite_Alone")) { yield break; }
                    ShowDialogFrom("TokenMeteorite_Alone", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                    level5.SetOkMeteoriteOnNuna();
                }
                break;

            case "TokenAnchor":
                // The alone variant also sets okAnchorOnNuna. A later anchor use outside
                // PETER_PETER_BACK, once the meteorite flag is set, therefore plays the Alt
                // dialog.
                if (level5.levelState == Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenAnchor_Alone")) { yield break; }
                    ShowDialogFrom("TokenAnchor_Alone", 0);
                    yield return WaitForStep();
                    level5.SetOkAnchorOnNuna();
                }
                else
                {
                    // Example: using the anchor first plays the plain dialog and sets
                    // okAnchorOnNuna. The meteorite then sets okMeteoriteOnNuna, and the anchor
                    // again plays the Alt dialog. Using the meteorite first instead gives
                    // TokenAnchor_OkMeteorite on the first anchor use.
                    if (level5.okMeteoriteOnNuna)
                    {
                        // When both flags are already set, the Alt dialog plays and no flag
                        // changes.
                        if(level5.okAnchorOnNuna)
                        {
                            if (CheckPath("TokenAnchor_OkMeteorite_Alt")) { yield break; }
                            ShowDialogFrom("TokenAnchor_OkMeteorite_Alt", 0);
                            yield return WaitForStep();
                        }
                        else
                        {
                            if (CheckPath("TokenAnchor_OkMeteorite")) { yield break; }
                            ShowDialogFrom("TokenAnchor_OkMeteorite", 0);
                            yield return WaitForStep();
                            level5.SetOkAnchorOnNuna();
                        }
                    }
                    else
                    {
                        if (CheckPath(token)) { yield break; }
                        ShowDialogFrom(token, 0);
                        yield return WaitForStep();
                        level5.SetOkAnchorOnNuna();
                    }
                }
                break;

            case "TokenOneHunter":
                if (level5.levelState == Level5.PETER_PETER_BACK)
                {
                    if (CheckPath("TokenOneHunter_Alone")) { yield break; }
                    ShowDialogFrom("TokenOneHunter_Alone", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) { yield break; }
                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }
                break;

            default:
                if (CheckPath(token)) { yield break; }
                ShowDialogFrom(token, 0);
                yield return WaitForStep();
                break;
        }
        if (!shouldExit)
        {
            EndActionToken();
        }
    }
}
