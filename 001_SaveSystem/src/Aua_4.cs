/*
 * Character logic for tokens given to this character, starting with empty hands. Once level4
 * allows chopping, TokenTree plays the chop dialog and selects tree 1. Unlike the other choppers,
 * it resets the CutTree objective instead of completing it. Every other case plays the dialog
 * named after the token.
 */
using System.Collections;
using UnityEngine;

public class Aua_4 : InteractiveCharacter
{
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);

        EmptyHands();
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        if (token == "TokenTree")
        {
            if (level4.okToChopTree)
            {
                if (CheckPath("TokenTree_ChopTree"))
                {
                    yield break;
                }

                ShowDialogFrom("TokenTree_ChopTree", 0);
                yield return WaitForStep();
                HideMindMode();

                // Tree 1 is still selected, but the objective is reset, so this pick does not
                // count toward CutTree.
                level4.SelectTree(1);

                ResetObjective("CutTree");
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
