using UnityEngine;

public class MatosBarque_3 : InteractiveObject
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

  ShowDialogFrom(0);
  yield return WaitForStep();

  // This is the same TokenSuite follow-up as in Bobines_3.
  if (R.get.tokenManager.IsTokenComplete("TokenSuite"))
  {
   HideDialog();
    ShowDialogForceIDFrom("Level3_Taina_TokenSuite", 0);
   yield return WaitForStep();

  }
  
  EndAction();
 }

}
