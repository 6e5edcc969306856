/*
 * Controls Peter's scene in level 6. Init caches the props and holder transforms and hides the
 * camera, flare and destroyed terrain. Level6 pushes state changes in through SetOnState or
 * SetOnStateFromSave. These show the flare at TRYING_TO_SHOOT and rebuild the scene in its
 * destroyed form at DESTROYED. After a plan entry it resolves the "Intro" interaction on its own.
 * SetPeterCamera and EndPeter pose Peter for Level6 and Peter_6.
 */
using UnityEngine;

public class PeterSceneLevel6 : Scene
{
    [HideInInspector] public Level6 parentLevelType;

    GameObject cameraPeter;

    GameObject cameraGround;

    GameObject flare;

    /// <summary>
    /// Holders are transforms that characters get reparented to. Zeroing local position and
    /// rotation afterwards puts the character exactly on the holder.
    /// </summary>
    Transform holderPeterCamera;

    Transform holderPeterDestroyed;
    Transform holderNunaDestroyed;

    GameObject terrainBase;
    GameObject terrainDestroyed;
    GameObject backpack;

    public override void Init()
    {
        base.Init();

        parentLevelType = parentLevel as Level6;

        // Plan 1 stays closed until the level reaches DESTROYED.
        listPlans[0].activated = true;
        listPlans[1].activated = false;

        cameraPeter = transform.Find("Objects/Camera").gameObject;

        cameraGround = transform.Find("Objects/CameraGround").gameObject;

        flare = transform.Find("Objects/Flare").gameObject;

        terrainBase = transform.Find("Objects/Terrain").gameObject;
        terrainDestroyed = transform.Find("Objects/Terrain_destroyed").gameObject;
        backpack = transform.Find("Objects/Backpack").gameObject;

        holderPeterCamera = transform.Find("Objects/HolderPeterCamera");

        holderPeterDestroyed = transform.Find("Objects/HolderPeterDestroyed");
        holderNunaDestroyed = transform.Find("Objects/HolderNunaDestroyed");

        cameraPeter.SetActive(false);
        flare.SetActive(false);
        terrainDestroyed.SetActive(false);
    }

    public void SetOnState(int newState)
    {
        switch (newState)
        {
            // Reparents Peter and Nuna and swaps the terrain. It also hides the props, locks this
            // scene's tokens by its ID, and switches the music to "PeterDestroyed", started muted.
            case Level6.DESTROYED:
                {
                    listPlans[1].activated = true;
                    
                    dicoCharacters["Peter"].transform.parent = holderPeterDestroyed;
                    dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
                    dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;
                    dicoCharacters["Peter"].SetCurrentAnim("Idle1");

                    dicoCharacters["Nuna"].transform.parent = holderNunaDestroyed;
                    dicoCharacters["Nuna"].transform.localPosition = Vector3.zero;
                    dicoCharacters["Nuna"].transform.localRotation = Quaternion.identity;
                    dicoCharacters["Nuna"].SetCurrentAnim("Idle");

                    terrainBase.SetActive(false);
                    terrainDestroyed.SetActive(true);
                    backpack.SetActive(false);

                    cameraGround.SetActive(false);

                    cameraPeter.SetActive(false);
                    flare.SetActive(false);

                    R.get.tokenManager.LockTokenFromScene("TokenFlare", ID);
                    R.get.tokenManager.LockTokenFromScene("TokenCamera", ID);

                    R.get.tokenManager.LockTokenFromScene("TokenFear", ID);
                    R.get.tokenManager.LockTokenFromScene("TokenBear", ID);

                    R.get.tokenManager.LockTokenFromScene("TokenFlame", ID);

                    // The old track is stopped by name before currentMusicName changes, because
                    // that name is the only handle to it.
                    R.get.audio.Stop(currentMusicName);
                    currentMusicName = "PeterDestroyed";
                    R.get.audio.PlayMuted(currentMusicName);
                }
                break;

            case Level6.TRYING_TO_SHOOT:
                {
                    flare.SetActive(true);
                }
                break;

            default: break;
        }
    }

    /// <summary>
    /// Repeats SetOnState's DESTROYED layout for save loading but locks no tokens and plays no
    /// audio. Only currentMusicName is set, so the name points at the destroyed track.
    /// </summary>
    public void SetOnStateFromSave(int newState)
    {
        switch (newState)
        {
            case Level6.DESTROYED:
                {
                    listPlans[1].activated = true;

                    dicoCharacters["Peter"].transform.parent = holderPeterDestroyed;
                    dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
                    dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;
                    dicoCharacters["Peter"].SetCurrentAnim("Idle1");

                    dicoCharacters["Nuna"].transform.parent = holderNunaDestroyed;
                    dicoCharacters["Nuna"].transform.localPosition = Vector3.zero;
                    dicoCharacters["Nuna"].transform.localRotation = Quaternion.identity;
                    dicoCharacters["Nuna"].SetCurrentAnim("Idle");

                    terrainBase.SetActive(false);
                    terrainDestroyed.SetActive(true);
                    backpack.SetActive(false);

                    cameraGround.SetActive(false);

                    cameraPeter.SetActive(false);
                    flare.SetActive(false);

                    currentMusicName = "PeterDestroyed";
                }
                break;

            case Level6.TRYING_TO_SHOOT:
                {
                    flare.SetActive(true);
                }
                break;

            default: break;
        }
    }

    /// <summary>
    /// Both branches resolve "Intro", and IntroPeter_6 re-checks these conditions to pick the
    /// first-visit or destroyed dialog. The second branch fires only on plan 1, the plan opened at
    /// DESTROYED.
    /// </summary>
    public override void EndEnterPlan()
    {
        base.EndEnterPlan();

        if (!parentLevelType.okIntroPeter)
        {
            dicoInteractions["Intro"].Resolve();
        }
        else if (parentLevelType.levelState == Level6.DESTROYED && !parentLevelType.okIntroPeterDestroyed
                 && currentPlanID == 1)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    /// <summary>
    /// Shows the camera prop in place of the ground one and moves Peter onto its holder in the
    /// "Filming" animation. Reached through Level6.SetOkPeterCamera.
    /// </summary>
    public void SetPeterCamera()
    {
        cameraPeter.SetActive(true);

        cameraGround.SetActive(false);

        dicoCharacters["Peter"].transform.parent = holderPeterCamera;
        dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
        dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;
        dicoCharacters["Peter"].animator.Play("Filming");
    }

    public void EndPeter()
    {
        dicoCharacters["Peter"].animator.SetTrigger("SetOnEndGame3");
    }
}
