/*
 * Inukshuk interaction with no focus view: it unlocks the inukshuk token straight from this
 * object's transform, then deactivates itself and saves before ending the action.
 */
using UnityEngine;

public class Inukshuk_3 : InteractiveObject
{
 private TainaSceneLevel3 parentSceneType;
 
 public override void Init(Scene _currentScene)
 {
  base.Init(_currentScene);
  parentSceneType = parentScene as TainaSceneLevel3;
 }

 public override void Resolve()
 {
  base.Resolve();
 }

 public override System.Collections.IEnumerator ResolveCoroutine()
 {
  yield return new WaitForSeconds(0.01f);

  yield return UnlockTokenFromScene("TokenInukshuk", "", transform);

  DeactivateAndSave();
  EndAction();
 }
}
