/*
 * Film interaction, the counterpart of Canisters_3: after the focus is quit it grants shard 0 of 2
 * of the negative token.
 */
using UnityEngine;

public class Film_3 : InteractiveObject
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

  ShowFocusAllowQuit("Film");

  yield return WaitForQuitFocus();

  yield return UnlockTokenShardFromScene("TokenNegative", "", 0, 2, transform.position);
  // Besides setting the flag, this deactivates the scene's films, and it does so before the
  // both-shards check below.
  level3.SetOkShardFilm();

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
