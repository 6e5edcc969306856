/*
 * Binoculars interaction. After a short delay it shows a focus view the player can quit, waits
 * until they leave it, then unlocks the binoculars token from this object's transform and
 * deactivates and saves.
 */
using UnityEngine;

public class BinocularsT_3 : InteractiveObject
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

  ShowFocusAllowQuit("Binoculars");

  yield return WaitForQuitFocus();

  yield return UnlockTokenFromScene("TokenBinoculars", "", transform);

  DeactivateAndSave();
  EndAction();
 }
}
