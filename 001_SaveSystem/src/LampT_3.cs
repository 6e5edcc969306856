/*
 * Lamp interaction. It shows a quittable focus view, waits for the player to leave it, unlocks the
 * lamp token from this object's transform, then deactivates and saves.
 */
using UnityEngine;

public class LampT_3 : InteractiveObject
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

  ShowFocusAllowQuit("Lamp");

  yield return WaitForQuitFocus();

  yield return UnlockTokenFromScene("TokenLamp", "", transform);

  DeactivateAndSave();
  EndAction();
 }
}
