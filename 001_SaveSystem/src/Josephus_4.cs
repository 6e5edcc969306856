/*
 * Character logic for Josephus's tokens, covering the third fire shard and the rock-carving
 * choice. TokenFire works like Francis_4 and Natar_4 but sets shard flag 3. The carving choice
 * picks one of four patterns for the big rock: Cannon, Rudder, Tree or Anchor. Each choice calls
 * level4.SetPatternRock, then completes the CarveRock objective for Rudder or Tree, or resets it
 * for Cannon or Anchor. It also removes the other three choices' keys from listTokenPathSeen. The
 * else-if chain is order-sensitive: the branch that needs the carving intro is tested before the
 * plain branch for the same token.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Josephus_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenFire")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();

            HideDialog();
            HideMindMode();

            level4.SetOkShardFire3();

            // The same shared check as the other two fire givers; the longer waits here space out
            // the unlock relative to the dialog.
            if (!R.get.tokenManager.dicoTokens["TokenWrath"].unlocked && level4.okShardFire1 && level4.okShardFire2 && level4.okShardFire3)
            {
                yield return new WaitForSeconds(1.25f);

                UnlockToken("TokenWrath");

                yield return new WaitForSeconds(1.85f);
            }
        }
        else if (token == "TokenSymbols" && level4.okIntroWoodruffCarving)
        {
            if (level4.okWoodruffOnFire)
            {
                if (CheckPath(token + "_Carve_Conclusion"))
                {
                    yield break;
                }

                ShowDialogFrom(token + "_Carve_Conclusion", 0);
                yield return WaitForStep();
            }
            else if (level4.okFoundAnchor && level4.okFoundRudder && level4.okFoundTree && level4.okFoundCannon)
            {
                if (CheckPath(token + "_Carve_Choice"))
                {
                    yield break;
                }

                ShowDialogFrom(token + "_Carve_Choice", 0);
                yield return WaitForStep();

            }
            else
            {
                if (CheckPath(token + "_Carve"))
                {
                    yield break;
                }

                ShowDialogFrom(token + "_Carve", 0);
                yield return WaitForStep();
            }
        }
        else if (token == "TokenCannon")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();

            // Cannon is not gated by okIntroWoodruffCarving, so giving it sets the rock pattern
            // even before the carving intro. It also checks the plain TokenCannon key, not a
            // _Carve key.
            level4.SetPatternRock("Cannon");

            ResetObjective("CarveRock");

            // The keys removed here are exactly the keys that the other three branches record
            // (TokenRudder_Carve, TokenTree_Carve, TokenAnchor). After a switch, only the latest
            // choice remains in listTokenPathSeen.
            if (listTokenPathSeen.Contains("TokenRudder_Carve"))
            {
                listTokenPathSeen.Remove("TokenRudder_Carve");
            }
            if (listTokenPathSeen.Contains("TokenTree_Carve"))
            {
                listTokenPathSeen.Remove("TokenTree_Carve");
            }
            if (listTokenPathSeen.Contains("TokenAnchor"))
            {
                listTokenPathSeen.Remove("TokenAnchor");
            }

            HideMindMode();
        }
        else if (token == "TokenRudder" && level4.okIntroWoodruffCarving)
        {
            if (CheckPath(token + "_Carve"))
            {
                yield break;
            }

            ShowDialogFrom(token + "_Carve", 0);
            yield return WaitForStep();

            level4.SetPatternRock("Rudder");

            CompleteObjective("CarveRock");

            if (listTokenPathSeen.Contains("TokenCannon"))
            {
                listTokenPathSeen.Remove("TokenCannon");
            }
            if (listTokenPathSeen.Contains("TokenTree_Carve"))
            {
                listTokenPathSeen.Remove("TokenTree_Carve");
            }
            if (listTokenPathSeen.Contains("TokenAnchor"))
            {
                listTokenPathSeen.Remove("TokenAnchor");
            }

            HideMindMode();

        }
        else if (token == "TokenRudder")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();
        }
        else if (token == "TokenTree" && level4.okIntroWoodruffCarving)
        {
            if (CheckPath(token + "_Carve"))
            {
                yield break;
            }

            ShowDialogFrom(token + "_Carve", 0);
            yield return WaitForStep();

            level4.SetPatternRock("Tree");

            CompleteObjective("CarveRock");

            if (listTokenPathSeen.Contains("TokenRudder_Carve"))
            {
                listTokenPathSeen.Remove("TokenRudder_Carve");
            }
            if (listTokenPathSeen.Contains("TokenCannon"))
            {
                listTokenPathSeen.Remove("TokenCannon");
            }
            if (listTokenPathSeen.Contains("TokenAnchor"))
            {
                listTokenPathSeen.Remove("TokenAnchor");
            }

            HideMindMode();
        }
        else if (token == "TokenTree")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();
        }
        else if (token == "TokenAnchor")
        {
            if (CheckPath(token))
            {
                yield break;
            }

            ShowDialogFrom(token, 0);
            yield return WaitForStep();

            level4.SetPatternRock("Anchor");

            ResetObjective("CarveRock");

            if (listTokenPathSeen.Contains("TokenRudder_Carve"))
            {
                listTokenPathSeen.Remove("TokenRudder_Carve");
            }
            if (listTokenPathSeen.Contains("TokenTree_Carve"))
            {
                listTokenPathSeen.Remove("TokenTree_Carve");
            }
            if (listTokenPathSeen.Contains("TokenCannon"))
            {
                listTokenPathSeen.Remove("TokenCannon");
            }

            HideMindMode();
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

        EndActionToken();
    }

    /// <summary>
    /// ShowTool and HideTool toggle the hand props through the base class, like the ShowAxe/HideAxe
    /// pairs on the choppers.
    /// </summary>
    public void ShowTool()
    {
        ShowBothHands();
    }

    public void HideTool()
    {
        EmptyHands();
    }
}
