/*
 * Taina's introduction dialog, branching on the level's message state.
 */
using UnityEngine;

public class IntroTaina_3 : InteractiveObject
{
 public override void Init(Scene _currentScene)
 {
  base.Init(_currentScene);
 }

 public override void Resolve()
 {
  base.Resolve();
 }

 public override System.Collections.IEnumerator ResolveCoroutine()
 {
  yield return new WaitForSeconds(0.75f);

  if (level3.messageState == Level3.MESSAGE_SULUK_SAVED_V3)
  {
   ShowDialogFromTo("OkWoodruff", 0, 8);
   
   yield return WaitForStep();
   
   HideDialog();

   yield return new WaitForSeconds(0.35f);

   level3.SetOkIntroTainaFilms();
   ShowDialog("OkWoodruff", 9);
   
   yield return WaitForStep();

   HideDialog();

   yield return new WaitForSeconds(0.35f);

   ShowDialogFrom("OkWoodruff", 10);
   
   yield return WaitForStep();
  }
  else
  {
   ShowDialogFrom(0);
   
   yield return WaitForStep();
   
   level3.SetOkIntroTaina();
  }

  EndAction();
 }
}
