/*
 * Plays the narration for entering the Woodruff scene, chosen from the current plan ID and
 * level4's intro flags. The branches are tested in order, each setting the flag that keeps it from
 * playing again. When none matches, the default dialog plays and the general intro flag is set.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class IntroWoodruff_4 : InteractiveObject
{
    private WoodruffSceneLevel4 parentSceneType;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as WoodruffSceneLevel4;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.75f);

        // Fire narration: only on plan 0, once the fire flag is set and before its own intro flag
        // is set.
        if (level4.currentScene.currentPlanID == 0 && level4.okWoodruffOnFire && !level4.okIntroWoodruffFire)
        {
            ShowDialogFrom("Fire", 0);
            yield return WaitForStep();

            level4.SetOkIntroWoodruffFire();
        }
        else if (level4.currentScene.currentPlanID != 1 && level4.okIntroWoodruffCarving && !level4.okIntroWoodruffLumberjacks)
        {
            ShowDialogFrom("Lumberjacks", 0);
            yield return WaitForStep();

            level4.SetOkIntroWoodruffLumberjacks();
        }
        else if (level4.currentScene.currentPlanID == 1 && !level4.okIntroWoodruffCarving)
        {
            ShowDialogFrom("Carving", 0);
            yield return WaitForStep();

            level4.SetOkIntroWoodruffCarving();
        }
        else
        {
            ShowDialogFrom(0);
            yield return WaitForStep();

            level4.SetOkIntroWoodruff();
        }

        EndAction();
    }
}
