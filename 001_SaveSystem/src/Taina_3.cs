/*
 * Taina's token and focus reactions, which drive most of level 3's progression. The message token
 * plays one of three sequences chosen by message state. The phone token ends the level once Sammy
 * has seen the negative. The cans and negative tokens open interactive focus views whose clicks
 * reach ResolveFocusCoroutine. Each view's clue lines play once, guarded by okLid and okLabel,
 * which the token cases reset just before waiting for the focus to close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Taina_3 : InteractiveCharacter
{
 private bool okLid;
 private bool okLabel;
 private TainaSceneLevel3 parentSceneType;
 public override void Init(Scene _currentScene)
 {
  // Set before base.Init, so the flag is already in place while the base initialisation runs.
  isOurson = true;
  
  base.Init(_currentScene);
  parentSceneType = parentScene as TainaSceneLevel3;
  
  EmptyHands();
 }

 public override System.Collections.IEnumerator ResolveTokenCoroutine(string token)
 {
  yield return new WaitForSeconds(0.01f);

  switch (token)
  {
   case "TokenMessage":
    
    if (level3.messageState == Level3.MESSAGE_SULUK_SAVED_V3)
    {
     if (CheckPath(token + "_v3"))
     {
      yield break;
     }

     ShowDialog("TokenMessage_v3", 0);
     yield return WaitForStep();

     HideDialog();
     HideMindMode();
     
     yield return new WaitForSeconds(0.45f);
			 
     ShowFocus("Message3");
		 
     yield return new WaitForSeconds(0.45f);
	
     ShowDialogFromTo("TokenMessage_v3", 1, 5);
     yield return WaitForStep();

     HideDialog();
		 
     yield return new WaitForSeconds(0.25f);
			 
     HideFocus();
			 
     yield return new WaitForSeconds(0.35f);
			 
     ShowDialogFrom("TokenMessage_v3", 6);
     yield return WaitForStep();

    }
    else if (level3.messageState == Level3.MESSAGE_UNKNOWN_DISEASE_V2)
    {
     if (CheckPath(token + "_v2"))
     {
      yield break;
     }
     
     ShowDialogFromTo(token, 0, 1);
     yield return WaitForStep();

     HideDialog();
     HideMindMode();
     parentSceneType.SetSammyOnSitToStand();

     yield return new WaitForSeconds(1.4f);

     ShowDialog(token, 2);
     yield return WaitForStep();
		 
     HideDialog();

     yield return new WaitForSeconds(0.5f);

     ShowDialog(token, 3);
     yield return WaitForStep();
		 
     HideDialog();
		 
     yield return new WaitForSeconds(0.45f);
			 
     ShowFocus("Message2");
		 
     yield return new WaitForSeconds(0.45f);

     ShowDialogFrom("TokenMessage_v2", 0);
     yield return WaitForStep();
     
     HideDialog();

     level3.SetOkMessage2Seen();
     
     // The focus stays open after the dialog. AllowQuitFocus lets the player close it, and the
     // coroutine resumes only once they do.
     AllowQuitFocus();

     yield return WaitForQuitFocus();
    }
    else
    {
     if (CheckPath(token + "_v1"))
     {
      yield break;
     }
     
     ShowDialogFromTo(token, 0, 1);
     yield return WaitForStep();

     HideDialog();
     HideMindMode();
     parentSceneType.SetSammyOnSitToStand();

     yield return new WaitForSeconds(1.4f);

     ShowDialog(token, 2);
     yield return WaitForStep();
		 
     HideDialog();

     yield return new WaitForSeconds(0.5f);

     ShowDialog(token, 3);
     yield return WaitForStep();
		 
     HideDialog();

     yield return new WaitForSeconds(0.45f);

     ShowFocus("Message1");

     yield return new WaitForSeconds(0.45f);

     ShowDialogFrom("TokenMessage_v1", 0);
     yield return WaitForStep();
     
     HideDialog();

     CompleteObjective("LookAround");

     level3.SetOkMessage1Seen();
     
     AllowQuitFocus();

     yield return WaitForQuitFocus();
    }

    // Show Woodruff's Cabin
    if (level3.messageState == Level3.MESSAGE_BASE_V1 && !level3.okOpenedWoodruff)
    {
     // Only the base message state reaches this, and okOpenedWoodruff keeps the scene from opening
     // twice.
     yield return new WaitForSeconds(0.45f);
				
     level3.OpenWoodruff();
     shouldExit = true;
    }

    break;
   
   case "TokenPhone":
    
    // After Sammy has seen the negative, this branch calls EndActionToken itself, ends the level
    // and leaves with yield break. As a result, the shared EndActionToken below is not called a
    // second time.
    if (level3.okNegativeOnSammy)
    {
     if (CheckPath(token + "_Film"))
     {
      yield break;
     }
			
     ShowDialog(token + "_Film", 0);
     yield return WaitForStep();

     HideDialog();
     HideMindMode();
     
     yield return new WaitForSeconds(0.35f);
			 
     ShowFocus("Newspaper");
		 
     yield return new WaitForSeconds(0.45f);

     ShowDialogFromTo(token + "_Film", 1, 2);
     yield return WaitForStep();

     HideFocus();

     ShowDialogFrom(token + "_Film", 3);
     yield return WaitForStep();
     
     HideDialog();
     HideFocus();
     yield return new WaitForSeconds(1f);
     EndActionToken();
     level3.EndLevel();
     shouldExit = true;
     yield break;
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
    
    if (level3.okMessage2Seen)
    {
     if (CheckPath("TokenCans_OkMessage"))
     {
      yield break;
     }

     ShowDialogFromTo("TokenCans_OkMessage", 0, 2);
     yield return WaitForStep();

     R.get.UnlockAchievement("INUA_ACH_5");

     ShowDialogFromTo("TokenCans_OkMessage", 3, 4);
     yield return WaitForStep();
      
     HideDialog();
     HideMindMode();

     yield return new WaitForSeconds(0.3f);

     ShowFocus("CansInteractive");

     ShowDialog("TokenCans_OkMessage", 5);
     yield return WaitForStep();

     HideDialog();

     // Reset before waiting, so the first Lid click in this focus view plays its lines and quits
     // the focus.
     okLid = false;

     yield return WaitForQuitFocus();

     yield return new WaitForSeconds(0.3f);

     ShowDialogFrom("TokenCans_OkMessage", 9);
     yield return WaitForStep();

     level3.SetOkUnlockedLead();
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
    
   case "TokenNegative":
    if (CheckPath("TokenNegative"))
    {
     yield break;
    }

    ShowDialog("TokenNegative", 0);
    yield return WaitForStep();

    HideMindMode();
    HideDialog();

    yield return new WaitForSeconds(0.4f);

    ShowFocus("Film");

    yield return new WaitForSeconds(0.4f);

    ShowDialogFromTo("TokenNegative", 1, 3);
    yield return WaitForStep();

    HideFocus();
    HideDialog();
    
    yield return new WaitForSeconds(0.4f);

    ShowDialog("TokenNegative", 4);
    yield return WaitForStep();

    HideDialog();

    yield return new WaitForSeconds(0.3f);

    ShowFocus("NegativeInteractive");

    ShowDialog("TokenNegative", 5);
    yield return WaitForStep();

    HideDialog();

    okLabel = false;

    yield return WaitForQuitFocus();

    yield return new WaitForSeconds(0.3f);

    ShowDialogFrom("TokenNegative", 8);
    yield return WaitForStep();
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
 
 public override System.Collections.IEnumerator ResolveFocusCoroutine(string idActionFocus)
 {
  // Tracks whether QuitFocus was called. If not, because the id is another one or the clue was
  // already clicked, EndActionFocus runs instead, so exactly one of the two is called.
  var hasQuit = false;

  yield return new WaitForSeconds(0.01f);

  if (idActionFocus == "Lid" && okLid == false)
  {
   okLid = true;
   
   ShowDialogFromTo("TokenCans_OkMessage", 6, 8);
   yield return WaitForStep();
   
   HideDialog();
   
   yield return new WaitForSeconds(0.3f);

   QuitFocus();
   hasQuit = true;
  }
  else if (idActionFocus == "Label" && okLabel == false)
  {
   okLabel = true;
   
   ShowDialogFromTo("TokenNegative", 6, 7);
   yield return WaitForStep();
   
   HideDialog();
   
   yield return new WaitForSeconds(0.3f);

   QuitFocus();
   hasQuit = true;
  }

  if (!hasQuit)
  {
   EndActionFocus();
  }
 }
}
