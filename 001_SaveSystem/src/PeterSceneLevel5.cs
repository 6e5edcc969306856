/*
 * Sets up and updates Peter's scene in level 5. Init caches the holder and prop transforms and
 * sets which plans and props start visible. SetOnState applies each level 5 state by swapping camp
 * versions, toggling camera props, reparenting characters onto holders and locking tokens.
 * SetOnStateFromSave replays those changes on load and differs only for PETER_NUNA_BACK. On each
 * plan entry, EndEnterPlan and OnEnterPlan read the level state and flags to trigger the Intro
 * interaction or to advance the state.
 */
using UnityEngine;
using DG.Tweening;

public class PeterSceneLevel5 : Scene
{
    /* VARIABLES */
    [HideInInspector]
    public Level5 parentLevelType;

    Transform peterHolder, peterHolderCamera, nunaHolderCamera, nunaHolderBase, larinHolder2, larinHolder3, mikeHolder3, johnHolder3, cameraBase, suitcaseBase, suitcaseCamera, cameraNuna1, cameraNuna2, campV1, campV2, campV3;

    public override void Init()
    {
        base.Init();

        // The cast gives null if the parent level is not a Level5, and every later use of
        // parentLevelType would then throw.
        parentLevelType = parentLevel as Level5;

        // Plans 1 and 2 start available. Plan 3 is enabled only by PETER_NUNA_BACK, live or from a
        // save. Plan 0 is never enabled by this class.
        listPlans[1].activated = true;
        listPlans[2].activated = true;
        listPlans[0].activated = false;
        listPlans[3].activated = false;

        /* HOLDERS */
        peterHolder = transform.Find("Objects/PeterHolder");
        // Holders are anchors. SetOnState parents a character to one and zeroes its local position
        // and rotation, so the character takes the holder's exact pose.
        peterHolderCamera = transform.Find("Objects/PeterHolderCamera");
        nunaHolderCamera = transform.Find("Objects/NunaHolderCamera");
        nunaHolderBase = transform.Find("Objects/NunaHolderBase");
        larinHolder2 = transform.Find("Objects/LarinHolder2");
        larinHolder3 = transform.Find("Objects/LarinHolder3");
        mikeHolder3 = transform.Find("Objects/MikeHolder3");
        johnHolder3 = transform.Find("Objects/JohnHolder3");

        cameraNuna1 = transform.Find("Objects/CameraNuna1");
        cameraNuna2 = transform.Find("Objects/CameraNuna2");

        // Both Nuna camera props start hidden; only cameraNuna1 is shown later, by
        // PETER_PETER_BACK.
        cameraNuna1.gameObject.SetActive(false);
        cameraNuna2.gameObject.SetActive(false);

        cameraBase = transform.Find("Objects/Camera");
        suitcaseBase = transform.Find("Objects/Suitcase");
        suitcaseCamera = transform.Find("Objects/SuitcaseCamera");

        // The suitcase-camera variant stays hidden until PETER_NUNA_PICTURE swaps it in for the
        // separate camera and suitcase.
        suitcaseCamera.gameObject.SetActive(false);

        campV1 = transform.Find("Objects/Camp_v1");
        campV2 = transform.Find("Objects/Camp_v2");
        campV3 = transform.Find("Objects/Camp_v3");

        // Only camp v1 shows at start. PETER_PETER_MOVED switches to v2 and PETER_PETER_BACK to
        // v3.
        campV1.gameObject.SetActive(true);
        campV2.gameObject.SetActive(false);
        campV3.gameObject.SetActive(false);
    }

    public override void EnterScene()
    {
        base.EnterScene();
    }

    public void SetPeterOnScared()
    {
        dicoCharacters["Peter"].animator.SetTrigger("SetOnScared");
    }

    /// <summary>
    /// Applies the scene changes for one level 5 state. Any state value not listed here leaves the
    /// scene unchanged.
    /// </summary>
    public void SetOnState(int newState)
    {
        switch (newState)
        {
            case Level5.PETER_NUNA_PICTURE:

                // The camera and suitcase props give way to the combined suitcase-camera. The two
                // level flags record this; shouldSetPeterOnCampV2 is what makes a later plan or
                // scene entry move Peter to camp v2.
                cameraBase.gameObject.SetActive(false);
                suitcaseBase.gameObject.SetActive(false);

                suitcaseCamera.gameObject.SetActive(true);

                parentLevelType.okCameraTaken = true;
                parentLevelType.shouldSetPeterOnCampV2 = true;

                // The Geiger, Rocks and Village tokens are locked in the same step that
                // deactivates the Rocks, House and Geiger interactions.
                R.get.tokenManager.LockToken("TokenGeiger");
                R.get.tokenManager.LockToken("TokenRocks");
                R.get.tokenManager.LockToken("TokenVillage");

                dicoInteractions["Rocks"].Deactivate();
                dicoInteractions["House"].Deactivate();
                dicoInteractions["Geiger"].Deactivate();

                break;

            case Level5.PETER_PETER_MOVED:

                campV1.gameObject.SetActive(false);
                campV2.gameObject.SetActive(true);

                // Setting the parent and then zeroing local position and rotation snaps Peter onto
                // the holder. The same three steps move every character below.
                dicoCharacters["Peter"].transform.parent = peterHolder;
                dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
                dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;

                dicoCharacters["Larin"].transform.parent = larinHolder2;
                dicoCharacters["Larin"].transform.localPosition = Vector3.zero;
                dicoCharacters["Larin"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Larin"].SetCurrentAnim("Kneeling_Talking");

                break;

            case Level5.PETER_NUNA_BACK:

                // The only live state change that enables plan 3; SetOnStateFromSave repeats this
                // for the same state.
                listPlans[3].activated = true;
                R.get.ui.shouldShowIntroRight = true;

                R.get.tokenManager.LockTokenFromScene("TokenGeiger", 1);
                R.get.tokenManager.LockTokenFromScene("TokenRocks", 1);

                dicoInteractions["Rocks"].Deactivate();

                // Peter is set facing back here. On load, SetOnStateFromSave picks Idle instead
                // once okIntroPeterNuna is set.
                dicoCharacters["Peter"].SetCurrentAnim("Idle_back");


                break;

            case Level5.PETER_PETER_BACK:

                // All three camp versions are set explicitly, so v3 is the only one visible
                // whichever version was showing before.
                campV1.gameObject.SetActive(false);
                campV2.gameObject.SetActive(false);
                campV3.gameObject.SetActive(true);

                cameraNuna1.gameObject.SetActive(true);

                // The suitcase-camera goes away as cameraNuna1 appears, and Nuna is moved to the
                // holder for that camera.
                suitcaseCamera.gameObject.SetActive(false);

                dicoCharacters["Nuna"].transform.parent = nunaHolderCamera;
                dicoCharacters["Nuna"].transform.localPosition = Vector3.zero;
                dicoCharacters["Nuna"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Nuna"].SetCurrentAnim("Kneeling_Talking");

                dicoCharacters["Larin"].transform.parent = larinHolder3;
                dicoCharacters["Larin"].transform.localPosition = Vector3.zero;
                dicoCharacters["Larin"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Larin"].SetCurrentAnim("Busy");

                dicoCharacters["Mike"].transform.parent = mikeHolder3;
                dicoCharacters["Mike"].transform.localPosition = Vector3.zero;
                dicoCharacters["Mike"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Mike"].SetCurrentAnim("Idle");

                dicoCharacters["John"].transform.parent = johnHolder3;
                dicoCharacters["John"].transform.localPosition = Vector3.zero;
                dicoCharacters["John"].transform.localRotation = Quaternion.identity;
                dicoCharacters["John"].SetCurrentAnim("Idle");

                break;

            case Level5.PETER_PETER_ALONE:

                // This state only hides cameraNuna1 and moves Nuna back to her base holder holding
                // the camera. The camp and the other characters stay where PETER_PETER_BACK placed
                // them.
                cameraNuna1.gameObject.SetActive(false);

                dicoCharacters["Nuna"].transform.parent = nunaHolderBase;
                dicoCharacters["Nuna"].transform.localPosition = Vector3.zero;
                dicoCharacters["Nuna"].transform.localRotation = Quaternion.identity;
                dicoCharacters["Nuna"].SetCurrentAnim("Child_HoldCamera");
                dicoCharacters["Nuna"].ShowBothHands();

                break;
        }
    }

    /// <summary>
    /// Rebuilds the scene for a state loaded from a save. Every listed state but PETER_NUNA_BACK
    /// calls SetOnState unchanged. That one skips the two LockTokenFromScene calls and picks
    /// Peter's animation from okIntroPeterNuna instead of always Idle_back.
    /// </summary>
    public void SetOnStateFromSave(int newState)
    {
        switch (newState)
        {
            case Level5.PETER_NUNA_PICTURE:
                SetOnState(newState);
                break;

            case Level5.PETER_PETER_MOVED:
                SetOnState(newState);
                break;

            case Level5.PETER_NUNA_BACK:

                listPlans[3].activated = true;
                R.get.ui.shouldShowIntroRight = true;

                dicoInteractions["Rocks"].Deactivate();

                if (parentLevelType.okIntroPeterNuna)
                {
                    dicoCharacters["Peter"].SetCurrentAnim("Idle");
                }
                else { 
                    dicoCharacters["Peter"].SetCurrentAnim("Idle_back");
                }


                break;

            case Level5.PETER_PETER_BACK:
                SetOnState(newState);

                break;

            case Level5.PETER_PETER_ALONE:

                SetOnState(newState);

            break;
        }
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();

        // On plan 2, once the military-leaving intro has been seen during PETER_PETER_BACK, the
        // level moves on to PETER_PETER_ALONE. TainaSceneLevel5.EndEnterScene applies the same
        // rule on scene entry.
        if (currentPlanID == 2 && parentLevelType.levelState == Level5.PETER_PETER_BACK && parentLevelType.okIntroMilitaryLeaving)
        {
            parentLevelType.SetState(Level5.PETER_PETER_ALONE);
        }
    }

    public void DeactivateAllCameras()
    {
        dicoInteractions["Camera"].Deactivate();
        dicoInteractions["CameraSuitcase"].Deactivate();
    }

    public override void EndEnterPlan()
    {
        base.EndEnterPlan();

        // The first matching branch wins, so at most one Intro resolve happens per plan entry.
        // Each branch is gated by a flag that, once true, stops it from firing. For example, in
        // PETER_PETER_BACK the Intro resolves on plan 3 while okIntroPeterAlone is false, and on
        // plan 1 while okIntroMilitaryLeaving is false.
        if (!parentLevelType.okIntroPeter)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level5.PETER_PETER_MOVED && currentPlanID == 1 && !parentLevelType.okIntroPeterLeft)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level5.PETER_NUNA_BACK && currentPlanID == 3 && !parentLevelType.okIntroPeterNuna)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level5.PETER_PETER_BACK && currentPlanID == 3 && !parentLevelType.okIntroPeterAlone)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level5.PETER_PETER_BACK && currentPlanID == 1 && !parentLevelType.okIntroMilitaryLeaving)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level5.PETER_PETER_ALONE && currentPlanID == 3 && !parentLevelType.okIntroPeterEnding)
        {
            dicoInteractions["Intro"].Resolve();
        }

        // This check is separate from the chain above, so it can run in the same entry as an
        // Intro. The flag is cleared before SetState and the game is saved right after, so a
        // reload does not find the flag still set. The same sequence appears in
        // TainaSceneLevel5.EndEnterScene, and whichever scene is entered first performs the move.
        if (currentPlanID == 2 && parentLevelType.levelState == Level5.PETER_NUNA_PICTURE && parentLevelType.shouldSetPeterOnCampV2)
        {
            parentLevelType.shouldSetPeterOnCampV2 = false; // It NEEDS to set to false !!!

            parentLevelType.SetState(Level5.PETER_PETER_MOVED);

            R.get.save.SaveGameStateToHardDrive("shouldSetPeterOnCampV2 is now false, State is now Level5.PETER_PETER_MOVED");

        }

    }
}
