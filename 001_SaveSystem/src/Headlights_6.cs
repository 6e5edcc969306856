/*
 * Resolves the headlights in Taina's scene as one of three light shards. Saving is paused and the
 * sound plays. Level6 then records the shard and dims the scene lighting, and a TokenDarkness
 * shard is unlocked. Saving resumes before the object is deactivated and saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Headlights_6 : InteractiveObject
{
    TainaSceneLevel6 parentSceneType;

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
        R.get.save.StopSaving("Waiting for Headlights_6 resolve sequence to finish");
        yield return new WaitForSeconds(0.01f);

        R.get.audio.Play("Headlights");

        level6.SetOkShardFromHeadlights();

        yield return new WaitForSeconds(0.5f);

        yield return UnlockTokenShardFromScene("TokenDarkness", "", 2, 3, transform.position);

        // Only when the lamp, tent and headlight flags are all set is the whole TokenDarkness
        // token unlocked.
        if (level6.okShardFromLamp && level6.okShardFromTent && level6.okShardFromHeadlights)
        {
            yield return new WaitForSeconds(0.3f);
            UnlockToken("TokenDarkness");
            yield return new WaitForSeconds(1.5f);
        }
        
        R.get.save.ContinueSaving();

        DeactivateAndSave();

        EndAction();
    }
}
