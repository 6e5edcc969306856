/*
 * Remnants interaction with no focus view: it unlocks the remnants token from this object's
 * transform, then deactivates and saves.
 */
using UnityEngine;

public class Remnants_3 : InteractiveObject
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

  yield return UnlockTokenFromScene("TokenRemnants", "", transform);

  DeactivateAndSave();
  EndAction();
 }
}
