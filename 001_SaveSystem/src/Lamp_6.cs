/*
 * Gives shard 0 of the three darkness-token shards, with saving stopped for the whole sequence. It
 * plays the lamp sound and sets the lamp shard flag. After 0.5 s it unlocks the shard at the
 * lamp's position, then saves its deactivation and ends the action.
 */
using System.Collections;
using UnityEngine;

public class Lamp_6 : InteractiveObject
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
        R.get.save.StopSaving("Waiting for Lamp_6 resolve sequence to finish");
        yield return new WaitForSeconds(0.01f);
        
        R.get.audio.Play("Lamp");
        level6.SetOkShardFromLamp();
        yield return new WaitForSeconds(0.5f);
        
        yield return UnlockTokenShardFromScene("TokenDarkness", "", 0, 3, transform.position);
        
        // The lamp flag is set before this check, so whichever of the lamp, tent or headlights is
        // used last also unlocks the full darkness token.
        if (level6.okShardFromLamp && level6.okShardFromTent && level6.okShardFromHeadlights)
        {
            yield return new WaitForSeconds(0.3f);
            UnlockToken("TokenDarkness", "");
            yield return new WaitForSeconds(1.5f);
        }
        R.get.save.ContinueSaving("");
        
        DeactivateAndSave();
        EndAction();
    }
}
