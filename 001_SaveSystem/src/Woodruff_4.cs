/*
 * Sets isOurson before base.Init and handles tokens used on Woodruff. TokenWrath plays its dialog,
 * hides the dialog and mind mode, waits 0.85 s and calls level4.CloseWoodruff. TokenSymbols plays
 * a _Fire dialog once okWoodruffOnFire is set; before that it plays the plain dialog and sets
 * okSymbolsOnWoodruff. If CheckPath returns true, the coroutine stops before EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class Woodruff_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        isOurson = true;
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new UnityEngine.WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenWrath":
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();

                HideDialog();
                HideMindMode();
                yield return new WaitForSeconds(0.85f);

                level4.CloseWoodruff();
                break;

            case "TokenSymbols":
                if (level4.okWoodruffOnFire)
                {
                    // Appending _Fire gives the path name TokenSymbols_Fire.
                    if (CheckPath(token + "_Fire")) yield break;
                    ShowDialogFrom(token + "_Fire");
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath(token)) yield break;
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                    // The guard calls the setter only when the flag is still false, after the
                    // plain dialog has finished.
                    if (!level4.okSymbolsOnWoodruff) level4.SetOkSymbolsOnWoodruff();
                }
                break;

            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }
}
