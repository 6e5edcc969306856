/*
 * Resolves the pulley in one of two ways depending on the level state. Before PULLEY_UP it unlocks
 * TokenArchaeology and switches off both pulley interactions and itself. From PULLEY_UP on it only
 * plays the stuck animation and leaves the object active.
 */
using System.Collections;
using UnityEngine;

public class Poulie_1 : InteractiveObject
{
    TainaSceneLevel1 parentSceneType;
    Transform corde, panier;
    Vector3 baseScaleCorde, basePositionPanier, upScaleCorde, upPositionPanier;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        parentSceneType = parentScene as TainaSceneLevel1;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        if (level1.levelState >= Level1.PULLEY_UP)
        {
            parentSceneType.PulleyStuck();
            yield return new WaitForSeconds(1);
            EndAction();
        }
        else
        {


            yield return UnlockTokenFromScene("TokenArchaeology", "", transform);
            // Both keyed pulley interactions in the Taina scene are switched off alongside this
            // object.
            level1.sceneTaina.dicoInteractions["Pulley"].Deactivate();
            level1.sceneTaina.dicoInteractions["Pulley2"].Deactivate();
            DeactivateAndSave();
            EndAction();
        }
    }
}
