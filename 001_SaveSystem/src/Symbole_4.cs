/*
 * Reacts to the symbol using the tree and pattern stored on the parent PeterSceneLevel4. With no
 * tree chosen (-1) or a pattern of "none", it ends at once. Tree 2 with the pattern "Gouvernail"
 * plays a forced-ID dialogue in three parts around a "Symbole" focus and then closes Peter's scene
 * through the parent scene. Any other combination plays the second forced-ID dialogue from step 0.
 */
using UnityEngine;
using System.Collections;

public class Symbole_4 : InteractiveObject
{
    PeterSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as PeterSceneLevel4;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        // Both a chosen tree and a chosen pattern are needed before any dialogue is shown;
        // otherwise only EndAction runs.
        if(parentSceneType.currentTree != -1 && parentSceneType.currentPattern != "none")
        {
            if(parentSceneType.currentTree == 2 && parentSceneType.currentPattern == "Gouvernail")
            {
                ShowDialogForceID("Level4_Peter_Peter_PenseePeter_SoucheOkGravure", 0);
                yield return WaitForStep();
                HideMindMode();
                //faire réagir la gravure
                yield return new WaitForSeconds(0.2f);
                ShowFocus("Symbole");
                yield return new WaitForSeconds(0.1f);
                // Steps 1 to 3 play while the focus is shown. The focus is then hidden and step 4
                // onward finishes the sequence.
                ShowDialogForceIDFromTo("Level4_Peter_Peter_PenseePeter_SoucheOkGravure", 1, 3);
                yield return WaitForStep();
                HideFocus();
                ShowDialogForceIDFrom("Level4_Peter_Peter_PenseePeter_SoucheOkGravure", 4);
                yield return WaitForStep();
                HideDialog();
                yield return new WaitForSeconds(1.25f);
                // After the dialogue is hidden, a 1.25 s pause comes before the scene is closed.
                parentSceneType.ClosePeter();
            }
            else
            {
                ShowDialogForceIDFrom("Level4_Peter_Peter_PenseePeter_SoucheMauvaiseGravure", 0);
                yield return WaitForStep();
            }
        }
        
        EndAction();
    }
}
