/*
 * Handles tokens given to Nuna in level 5. TokenThreeHunters plays an alternate dialog only once
 * the level records that token as used on Taina, and that branch advances to PETER_PETER_BACK.
 * TokenBlankVideo advances to PETER_NUNA_BACK. Both of those branches hide mind mode, complete an
 * objective and set the scene button notification. Any other token just plays its own dialog.
 */
using System.Collections;
using UnityEngine;

public class Nuna_5 : InteractiveCharacter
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
            case "TokenThreeHunters":
                
                if (level5.okThreeHuntersOnTaina)
                {
                    // A true result from CheckPath leaves the coroutine at once, so EndActionToken
                    // at the end is skipped.
                    if (CheckPath(token + "_Alt")) yield break;

                    ShowDialogFrom(token + "_Alt", 0);
                    yield return WaitForStep();

                    HideMindMode();
                    level5.SetState(Level5.PETER_PETER_BACK);
                    CompleteObjective("OldNunaHelp");
                    R.get.ui.buttonScene.SetNotif(true, true);
                }
                else
                {
                    if (CheckPath(token)) yield break;

                    ShowDialogFrom(token, 0);
                    yield return WaitForStep();
                }

                break;

            case "TokenBlankVideo":

                if (CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                HideMindMode();
                level5.SetState(Level5.PETER_NUNA_BACK);
                CompleteObjective("RememberPeter");
                R.get.ui.buttonScene.SetNotif(true, true);

                break;

            default:
                
                if (CheckPath(token)) yield break;

                ShowDialogFrom(token, 0);
                yield return WaitForStep();

                break;
        }

        // EndActionToken is skipped when the inherited shouldExit flag is set.
        if (!shouldExit) EndActionToken();
    }
}
