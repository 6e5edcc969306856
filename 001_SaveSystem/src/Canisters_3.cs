/*
 * Canisters interaction. Once the focus is quit, it grants shard 1 of 2 of the negative token and
 * sets the canister flag. The whole negative token unlocks only when both the film and canister
 * flags are set, so whichever of this object or Film_3 runs second completes it.
 */
using UnityEngine;

public class Canisters_3 : InteractiveObject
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
  yield return new WaitForSeconds(0.01f);

  ShowFocusAllowQuit("Negative");

  yield return WaitForQuitFocus();

  yield return UnlockTokenShardFromScene("TokenNegative", "", 1, 2, transform.position);
  level3.SetOkShardCanisters();

  if (level3.okShardFilm && level3.okShardCanisters)
  {
   yield return new WaitForSeconds(0.3f);
   
   UnlockToken("TokenNegative", "");

   yield return new WaitForSeconds(1.5f);
  }

  DeactivateAndSave();
  EndAction();
 }

}
