/*
 * Character logic for tokens given to this character, with one special case for TokenTree once
 * level4 allows chopping. In that case it plays one of two chop dialogs, selects tree 3 on level4
 * and completes the CutTree objective. Any other token, or TokenTree before chopping is allowed,
 * just plays the dialog keyed by the token name. When CheckPath returns true, the coroutine leaves
 * at once and EndActionToken is not reached.
 */
using System.Collections;
using UnityEngine;

public class Atuat_4 : InteractiveCharacter
{
    private WoodruffSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel4;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenTree")
        {
            if (level4.okToChopTree)
            {
                // The dialog depends on whether any tree is selected yet: -1 means none, so the
                // first choice plays TokenTree_ChopTree and later choices play the _Alt variant.
                if (level4.currentTree == -1)
                {
                    if (CheckPath("TokenTree_ChopTree"))
                    {
                        yield break;
                    }

                    ShowDialogFrom("TokenTree_ChopTree", 0);
                    yield return WaitForStep();
                }
                else
                {
                    if (CheckPath("TokenTree_ChopTree_Alt"))
                    {
                        yield break;
                    }

                    ShowDialogFrom("TokenTree_ChopTree_Alt", 0);
                    yield return WaitForStep();
                }

                // Mind mode is hidden before the tree switch, so the scene change to tree 3 is
                // seen outside it.
                HideMindMode();

                level4.SelectTree(3);

                CompleteObjective("CutTree");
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

    public void ShowAxe()
    {
        ShowBothHands();
    }

    public void HideAxe()
    {
        EmptyHands();
    }
}
