/*
 * Handles tokens used on this character by playing the token's dialog. For TokenSymbols the dialog
 * is split so that achievement INUA_ACH_8 unlocks after parts 0 to 1 and before the rest, which
 * runs from part 2. ShowInstruments only shows both hands.
 */
using System.Collections;

public class William_4 : InteractiveCharacter
{

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new UnityEngine.WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenSymbols":
                if (CheckPath(token)) yield break;
                ShowDialogFromTo(token, 0, 1);
                yield return WaitForStep();

                // This line is reached only after the first dialog part finishes, so an early exit
                // through CheckPath never grants the achievement.
                R.get.UnlockAchievement("INUA_ACH_8");
                ShowDialogFrom(token, 2);
                yield return WaitForStep();
                break;
            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }
        EndActionToken();
    }

    public void ShowInstruments()
    {
        ShowBothHands();
    }


}
