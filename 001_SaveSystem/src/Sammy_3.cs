/*
 * Sammy's reactions when handed a token. Each case calls CheckPath first; when that returns true,
 * the coroutine exits through yield break without reaching EndActionToken. Otherwise it plays a
 * dialog keyed by the token or by a variant. The message token uses its _V3 variant in the final
 * message state, and the cans token uses _Lead once the lead is unlocked. Showing the negative
 * also records that Sammy has seen it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sammy_3 : InteractiveCharacter
{
 private GameObject stick;
 private GameObject message;
 private TainaSceneLevel3 parentSceneType;

 public override void Init(Scene _currentScene)
 {
  base.Init(_currentScene);
  // Stick and Message are children of holderL. ShowMessage swaps the stick for the message, while
  // HideMessage leaves the stick hidden until ShowStick is called.
  stick = holderL.transform.Find("Stick").gameObject;
  message = holderL.transform.Find("Message").gameObject;
  parentSceneType = parentScene as TainaSceneLevel3;
 }

 public override System.Collections.IEnumerator ResolveTokenCoroutine(string token)
 {
  yield return new WaitForSeconds(0.01f);

  switch (token)
  {
   case "TokenMessage":
    
    if (level3.messageState == Level3.MESSAGE_SULUK_SAVED_V3)
    {
     if (CheckPath("TokenMessage_V3"))
     {
      yield break;
     }
     
     ShowDialogFrom("TokenMessage_V3", 0);
     yield return WaitForStep();
    }
    else
    {
     if (CheckPath(token))
     {
      yield break;
     }
     
     ShowDialogFrom(token, 0);
     yield return WaitForStep();
    }

    break;
   
   case "TokenCans":
    
    if (level3.okUnlockedLead)
    {
     if (CheckPath("TokenCans_Lead"))
     {
      yield break;
     }

     ShowDialogFrom("TokenCans_Lead", 0);
     yield return WaitForStep();
    }
    else
    {
     if (CheckPath(token))
     {
      yield break;
     }
     
     ShowDialogFrom(token, 0);
     yield return WaitForStep();
    }

    break;
    
   case "TokenInukshuk":
    if (CheckPath(token))
    {
     yield break;
    }
			
    ShowDialogFrom(token, 0);
    yield return WaitForStep();
      
    break;
    
   case "TokenNegative":
    if (CheckPath(token))
    {
     yield break;
    }
			
    ShowDialogFrom(token, 0);
    yield return WaitForStep();
    
    level3.SetOkNegativeOnSammy();
      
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

 public void ShowMessage()
 {
  stick.SetActive(false);
  message.SetActive(true);
 }

 public void HideMessage()
 {
  message.SetActive(false);
 }

 public void ShowStick()
 {
  stick.SetActive(true);
 }
}
