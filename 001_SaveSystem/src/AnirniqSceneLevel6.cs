/*
 * Runs the closing scene of level 6. Init hides the stars object and entering a plan shows it.
 * When a plan entry finishes while levelState is exactly ENDING, the "Intro" interaction resolves
 * on its own. Level6 calls SetOnState on this scene together with the other three.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnirniqSceneLevel6 : Scene
{
    [HideInInspector] public Level6 parentLevelType;

    GameObject stars;

    public override void Init()
    {
        base.Init();

        parentLevelType = parentLevel as Level6;

        listPlans[0].activated = true;

        stars = transform.Find("Objects/Stars").gameObject;

        stars.SetActive(false);
    }

    public void SetOnState(int newState)
    {
        switch (newState)
        {
            default: break;
        }
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();

        stars.SetActive(true);
    }

    public override void EndEnterPlan()
    {
        base.EndEnterPlan();

        if (parentLevelType.levelState == Level6.ENDING)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }
}
