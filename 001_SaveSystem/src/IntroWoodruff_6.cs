/*
 * Runs the Woodruff scene intro 0.85 s after it is resolved, chosen by level state. Each visit
 * advances the state at most one step. WOODRUFF_BASE plays the first dialog and sets
 * WOODRUFF_OK_INTRO. That state, on plan 1, plays "Part2" and sets WOODRUFF_OK_INTRO_2. DESTROYED
 * on plan 2 plays the "Boom" sequence once, guarded by okIntroWoodruffDestroyed, with saving
 * stopped until that flag is set.
 */
using System.Collections;
using UnityEngine;

public class IntroWoodruff_6 : InteractiveObject
{
    private WoodruffSceneLevel6 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel6;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.85f);
        
        if (level6.levelState == Level6.WOODRUFF_BASE)
        {
            ShowDialogFrom(0);
            yield return WaitForStep();
            
            level6.SetState(Level6.WOODRUFF_OK_INTRO);
        }
        else if (level6.levelState == Level6.WOODRUFF_OK_INTRO && parentSceneType.currentPlanID == 1)
        {
            ShowDialogFrom("Part2", 0);
            yield return WaitForStep();
            
            level6.SetState(Level6.WOODRUFF_OK_INTRO_2);
        }
        else if (level6.levelState == Level6.DESTROYED && parentSceneType.currentPlanID == 2 && !level6.okIntroWoodruffDestroyed)
        {
            R.get.save.StopSaving("Waiting IntroWoodruff destroyed sequence to finish");
            
            parentSceneType.WoodruffStandUp();
            yield return new WaitForSeconds(0.8f);
            
            // "Boom" plays in three parts: step 0 after Woodruff stands up, then steps 1 to 8,
            // then step 9 onward once the look-around has started.
            ShowDialog("Boom", 0);
            yield return WaitForStep();
            
            ShowDialogFromTo("Boom", 1, 8);
            yield return WaitForStep();
            
            parentSceneType.WoodruffLookAround();
            ShowDialogFrom("Boom", 9);
            yield return WaitForStep();
            
            level6.SetOkIntroWoodruffDestroyed();
            
            R.get.save.ContinueSaving("");
        }
        
        EndAction();
    }
}
