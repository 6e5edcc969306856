using UnityEngine;

public class Bobines_3 : InteractiveObject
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
  
  ShowFocus("Bobines");
  
  yield return new WaitForSeconds(0.5f);

  ShowDialogFrom(0);
  yield return WaitForStep();

  HideFocus();
  
  // An extra Taina line plays when TokenSuite is already complete. The previous dialogue is hidden
  // first so the two do not overlap.
  if (R.get.tokenManager.IsTokenComplete("TokenSuite"))
  {
   HideDialog();
    ShowDialogForceIDFrom("Level3_Taina_TokenSuite", 0);
   yield return WaitForStep();
  }
  
  EndAction();
 }
}
