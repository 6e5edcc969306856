using DG.Tweening;
using UnityEngine;

public class Woodruff_2 : InteractiveCharacter
{
 public override void Init(Scene _currentScene)
 {
  isOurson = true;
  base.Init(_currentScene);
 }

 public override System.Collections.IEnumerator ResolveTokenCoroutine(string token)
 {
  yield return new WaitForSeconds(0.01f);

  switch (token)
  {
   case "TokenSymbol":
    if (CheckPath(token))
    {
     yield break;
    }

    // Plays every line of the TokenSymbol dialogue from index 0, then closes the dialogue and mind
    // mode before the location is shut.
    ShowDialogFrom(token, 0);
    yield return WaitForStep();

    HideDialog();
    HideMindMode();

    yield return new WaitForSeconds(0.75f);

    // Closes the Woodruff scene on Level2. shouldExit is set after that, so the sequence still
    // reaches EndActionToken.
    level2.CloseWoodruff();
    shouldExit = true;

    break;

   case "TokenBrokenCircle":
    if (CheckPath(token))
    {
     yield break;
    }

    // Lines 0 to 3 play before the tutorial state changes and the rest play after it, so the
    // tutorial step appears mid-conversation.
    ShowDialogFromTo(token, 0, 3);
    yield return WaitForStep();

    R.get.ui.tuto.SetState(Tuto.CROSS_ON);
    ShowDialogFrom(token, 4);
    yield return WaitForStep();
    HideMindMode();

    // The ExplainSymbol objective is completed only once every dialogue line for TokenBrokenCircle
    // has played.
    CompleteObjective("ExplainSymbol");

    break;

   default:
    if (CheckPath(token))
    {
     yield break;
    }

    ShowDialogFrom(token, 0);
    yield return WaitForStep();

    break;
  }

  EndActionToken();
 }
}
