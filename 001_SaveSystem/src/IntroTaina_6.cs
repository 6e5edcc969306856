/*
 * Runs the Taina scene intro 0.85 s after it is resolved. On the first visit it plays the opening
 * dialog and sets okIntroTaina. In the DESTROYED state, on plan 1, it plays the "Boom" dialog
 * once, guarded by okIntroTainaDestroyed. Any other case only ends the action.
 */
using System.Collections;
using UnityEngine;

public class IntroTaina_6 : InteractiveObject
{
    private TainaSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.85f);
        
        if (!level6.okIntroTaina)
        {
            ShowDialogFrom(0);
            yield return WaitForStep();
            
            level6.SetOkIntroTaina();
        }
        else if (level6.levelState == Level6.DESTROYED && !level6.okIntroTainaDestroyed && parentSceneType.currentPlanID == 1)
        {
            // Saving stays stopped until the destroyed-intro flag is set, so the flag and the
            // finished dialog are resumed together.
            R.get.save.StopSaving("Waiting IntroTainaDestroyed sequence to finish");
            
            ShowDialogFrom("Boom", 0);
            yield return WaitForStep();
            
            level6.SetOkIntroTainaDestroyed();
            
            R.get.save.ContinueSaving("");
        }
        
        
        EndAction();
    }
}
