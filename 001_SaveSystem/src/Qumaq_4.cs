/*
 * Handles tokens the player uses on this character and holds an axe, a drum and a stick in its
 * hand holders. When chopping is allowed, TokenTree plays one of two chop dialogs depending on
 * level4.currentTree, then selects tree 1 and completes the CutTree objective. Every other case
 * plays the token's own dialog. If CheckPath returns true, the coroutine stops before
 * EndActionToken.
 */
using System.Collections;
using UnityEngine;

public class Qumaq_4 : InteractiveCharacter
{

    GameObject axe;
    GameObject drum;
    GameObject stick;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        EmptyHands();

        // The props are found by child name under the holders; if a name is missing, Find returns
        // null and reading .gameObject throws.
        axe = holderL.transform.Find("Axe").gameObject;
        drum = holderL.transform.Find("Drum").gameObject;
        stick = holderR.transform.Find("Stick").gameObject;
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new WaitForSeconds(0.01f);

        switch (token)
        {
            case "TokenTree":
                if (level4.okToChopTree)
                {
                    // A value of -1 picks the TokenTree_ChopTree dialog; any other value picks the
                    // _Alt variant.
                    if (level4.currentTree == -1)
                    {
                        if (CheckPath("TokenTree_ChopTree")) yield break;
                        ShowDialogFrom("TokenTree_ChopTree");
                        yield return WaitForStep();
                    }
                    else
                    {
                        if (CheckPath("TokenTree_ChopTree_Alt")) yield break;
                        ShowDialogFrom("TokenTree_ChopTree_Alt");
                        yield return WaitForStep();
                    }

                    HideMindMode();
                    // Tree 1 is this character's number; Reuben_4 passes 2.
                    level4.SelectTree(1);
                    CompleteObjective("CutTree");
                }
                else
                {
                    if (CheckPath(token)) yield break;
                    ShowDialogFrom(token);
                    yield return WaitForStep();
                }
                break;
            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }

        EndActionToken();
    }

    public void ShowAxe()
    {
        ShowBothHands();
        axe.SetActive(true);
    }

    public void HideAxe()
    {
        // Only the axe is turned off here; the drum and stick keep their state while the hands are
        // emptied.
        axe.SetActive(false);
        EmptyHands();
    }

    public void ShowInstruments()
    {
        ShowBothHands();
        drum.SetActive(true);
        stick.SetActive(true);
    }
}
