/*
 * Manages Taina's scene in level 5. It caches the Taina holder, the phone and the jeep headlight
 * rays, and keeps plan 1 off until the PETER_NUNA_PICTURE state, which also moves Taina to her
 * holder. Scene and plan entry read the level state to trigger the Intro interaction or to advance
 * the state. Mind mode hides the headlights, and they come back on exit only before the Nuna
 * state.
 */
using UnityEngine;

public class TainaSceneLevel5 : Scene
{
    /* VARIABLES */

    [HideInInspector]
    public Level5 parentLevelType;

    [HideInInspector]
    public bool okOpenPeter;

    [HideInInspector]
    public bool okOnNunaState, okIntroNuna;

    [HideInInspector]
    public bool okIntroTaina;

    [HideInInspector]
    public bool okClosePeter;

    Transform tainaHolder, phone, headlight1, headlight2;

    public override void Init()
    {
        base.Init();

        parentLevelType = parentLevel as Level5;

        tainaHolder = transform.Find("Objects/TainaHolder");
        phone = transform.Find("Objects/Phone");
        headlight1 = transform.Find("Objects/JeepW/ray1");
        headlight2 = transform.Find("Objects/JeepW/ray2");

        listPlans[1].activated = false;
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();

        // This mirrors PeterSceneLevel5.EndEnterPlan, so entering either scene first moves Peter
        // to camp v2. The cleared flag stops the other scene from repeating the move. The else-if
        // chain means at most one of these three actions runs per entry.
        if (parentLevelType.levelState == Level5.PETER_NUNA_PICTURE && parentLevelType.shouldSetPeterOnCampV2)
        {
            parentLevelType.shouldSetPeterOnCampV2 = false; // It NEEDS to set to false !!!

            parentLevelType.SetState(Level5.PETER_PETER_MOVED);

            R.get.save.SaveGameStateToHardDrive("shouldSetPeterOnCampV2 is now false, State is now Level5.PETER_PETER_MOVED");

        }
        else if (parentLevelType.levelState == Level5.PETER_PETER_BACK && parentLevelType.okIntroMilitaryLeaving)
        {
            parentLevelType.SetState(Level5.PETER_PETER_ALONE);
        }
        else if (parentLevelType.levelState == Level5.BASE)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    public void SetOnState(int newState)
    {
        switch (newState)
        {
            case Level5.PETER_NUNA_PICTURE:

                okOnNunaState = true;
                listPlans[1].activated = true;

                headlight1.gameObject.SetActive(false);
                headlight2.gameObject.SetActive(false);

                dicoCharacters["Taina"].transform.parent = tainaHolder;
                dicoCharacters["Taina"].transform.localPosition = Vector3.zero;
                dicoCharacters["Taina"].transform.localRotation = Quaternion.identity;

                break;
        }
    }

    public void SetOkIntroTaina()
    {
        okIntroTaina = true;
    }

    public void SetOkIntroNuna()
    {
        okIntroNuna = true;
    }

    public void HidePhone()
    {
        phone.gameObject.SetActive(false);
    }

    public override void OnEnterMindMode()
    {
        base.OnEnterMindMode();

        headlight1.gameObject.SetActive(false);
        headlight2.gameObject.SetActive(false);
    }

    public override void OnExitMindMode()
    {
        base.OnExitMindMode();

        // okOnNunaState is set only by SetOnState for PETER_NUNA_PICTURE; from then on the
        // headlights stay off.
        if (!okOnNunaState)
        {
            headlight1.gameObject.SetActive(true);
            headlight2.gameObject.SetActive(true);
        }
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();

        // This relies on the Level5 state constants being ordered. The intro fires on plan 1 in
        // every state numbered below TAINA_OK_INTRO_NUNA.
        if (currentPlanID == 1 && parentLevelType.levelState < Level5.TAINA_OK_INTRO_NUNA)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }
}
