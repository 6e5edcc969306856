/*
 * Runs one scene of a level: Init gathers its plans, objects, characters, focus points and lights,
 * then plan changes move the scene root and the camera along a Cinemachine dolly track. A scene is
 * entered directly at its base plan (EnterScene) or zoomed in from the level map at the plan it
 * was left on (EnterSceneFromMap), and TweenToMap, SetOnMap, ShowOnMap and CloseOnMap handle its
 * miniature on the map. Plan changes share currentPlan, previousPlan and currentPlanID and end in
 * OnEnterPlan and EndEnterPlan, which subclasses override. Init must run first, as the other
 * methods use what it builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Cinemachine;
using System.Linq;
using Sirenix.OdinInspector;

public class Scene : SerializedMonoBehaviour {

    /// <summary>
    /// Passed to the map to place this scene's miniature, and compared with 0, 1 and 2 for level 6
    /// music.
    /// </summary>
    [HideInInspector]
    public int ID;
    /// <summary>
    /// Plan that EnterScene starts on and whose stored pose Init gives the scene root.
    /// </summary>
    public int basePlanID = 0;
    [HideInInspector]
    public List<Plan> listPlans;
    [HideInInspector]
    public List<InteractiveObject> listInteractions;
    [HideInInspector]
    public List<SceneObject> listSceneObjects;
    [HideInInspector]
    public Level parentLevel;
    /// <summary>
    /// Index into listPlans and listTransformMap; it is kept while the scene is on the map, so
    /// EnterSceneFromMap resumes on the same plan.
    /// </summary>
    public int currentPlanID = 0;
    [HideInInspector]
    public Plan currentPlan;
    [HideInInspector]
    public Plan previousPlan;
    [HideInInspector]
    public Plan leftPlan;
    [HideInInspector]
    public Plan rightPlan;

    /// <summary>
    /// Dolly position handed to the camera; unlike currentPlanID it is stepped without wrapping,
    /// and the unlooped bounds checks compare it with the waypoint count.
    /// </summary>
    [HideInInspector]
    public int cameraDollyPos = 0;
    [HideInInspector]
    public CinemachinePath dollyTrack;

    /// <summary>
    /// The running plan move, kept so a new NextPlan or PreviousPlan call can stop it.
    /// </summary>
    private Coroutine moveCoroutine;

    /// <summary>
    /// Interaction dictionaries are keyed by GameObject name, so of two objects with the same name
    /// the last one found is kept.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, InteractiveCharacter> dicoCharacters;
    [HideInInspector]
    public Dictionary<string, InteractiveObject> dicoInteractions;
    [HideInInspector]
    public Dictionary<string, InteractiveSimple> dicoInteractionsSimple;
    [HideInInspector]
    public Dictionary<string, InteractiveObject> dicoInteractionsNoCharacters;
    [HideInInspector]
    public Dictionary<string, Focus> dicoFocus;

    [HideInInspector]
    public bool activated = false;

    public bool invertedDolly = false;

    [HideInInspector]
    public SceneData data;

    [HideInInspector]
    public Dictionary<string, AudioSource> musicSource;
    [HideInInspector]
    public AudioSource currentMusic;
    private AudioSource previousMusic;

    [HideInInspector]
    public List<string> entryParams;

    [HideInInspector]
    public FogManager fog;
    public List<FogSphereData> fogMap;
    public List<List<FogSphereData>> listFogMap;
    public FogSphereData transformMap;
    /// <summary>
    /// Per-plan poses indexed by plan ID: in-scene placement uses only the position and the Y
    /// angle, while the map poses also use the full rotation and the scale.
    /// </summary>
    public List<FogSphereData> listTransformMap;

    private SceneMapCollider colliderMap;

    private Transform plansParent;

    /// <summary>
    /// Parallel to listLightsIntensity: entry i of that list is the intensity light i had at Init.
    /// </summary>
    private List<Light> listLights;
    /// <summary>
    /// Created empty in Init; this class only turns these renderers on and off with the lights.
    /// </summary>
    [HideInInspector]
    public List<MeshRenderer> listFakeLights;
    private List<float> listLightsIntensity;

    /// <summary>
    /// True from EndEnterScene until AnimTweenToMap starts; Update only runs visibility checks
    /// while it is set.
    /// </summary>
    bool isOn;

    /// <summary>
    /// Set to the GameObject's name in Init and used as the audio track key.
    /// </summary>
    [HideInInspector]
    public string currentMusicName;
    

    public virtual void Init() {
        parentLevel = transform.parent.GetComponent<Level>();
        // Init needs children named Plans, Objects, Focus, ColliderMap, Fog and DollyTrack,
        // otherwise the lookups below fail.
        plansParent = transform.Find("Plans");
        listPlans = new List<Plan>();
        //get background plans
        for (int i = 0; i < plansParent.childCount; i++) {
            // Indexing with i works because the list starts empty and gets exactly one entry per
            // child.
            listPlans.Add(plansParent.GetChild(i).GetComponent<Plan>());
            listPlans[i].Init();
        }

        Transform objectsParent = transform.Find("Objects");

        // get sceneObjects
        listSceneObjects = new List<SceneObject>();
        foreach (SceneObject so in objectsParent.GetComponentsInChildren<SceneObject>()) {
            listSceneObjects.Add(so);
            // Each SceneObject gets this scene before Update starts checking its visibility.
            so.Init(this);
        }

        //get simple interactions
        dicoInteractionsSimple = new Dictionary<string, InteractiveSimple>();
        foreach (InteractiveSimple item in objectsParent.GetComponentsInChildren<InteractiveSimple>()) {
            dicoInteractionsSimple[item.name] = item;
        }

        //get interactions
        listInteractions = new List<InteractiveObject>();
        dicoInteractions = new Dictionary<string, InteractiveObject>();
        foreach (InteractiveObject item in objectsParent.GetComponentsInChildren<InteractiveObject>()) {
            listInteractions.Add(item);
            dicoInteractions[item.name] = item;
        }

        //get characters
        dicoCharacters = new Dictionary<string, InteractiveCharacter>();
        foreach (InteractiveCharacter item in objectsParent.GetComponentsInChildren<InteractiveCharacter>()) {
            dicoCharacters[item.name] = item;
            item.PlayCurrentAnim();
        }

        //get interactions no chara
        dicoInteractionsNoCharacters = new Dictionary<string, InteractiveObject>();
        // Built after dicoCharacters so any interaction whose name is a character key is left out.
        foreach (InteractiveObject item in listInteractions) {
            if (!dicoCharacters.ContainsKey(item.name)) {
                dicoInteractionsNoCharacters[item.name] = item;
            }
        }

        //get focus
        Transform focusParent = transform.Find("Focus");
        dicoFocus = new Dictionary<string, Focus>();
        foreach (Focus item in focusParent.GetComponentsInChildren<Focus>()) {
            dicoFocus[item.name] = item;
        }
        //get lights
        listLights = new List<Light>();
        listLightsIntensity = new List<float>();
        listLights.AddRange(objectsParent.GetComponentsInChildren<Light>());
        foreach (Light item in listLights) {
            // Recorded before any hiding, so ShowLights can return each light to the intensity it
            // had here.
            listLightsIntensity.Add(item.intensity);
        }
        listFakeLights = new List<MeshRenderer>();

        //set good pos/rot and detach plans
        transform.position = listTransformMap[basePlanID].position;
        Vector3 rot = new Vector3(0, listTransformMap[basePlanID].rotation.y, 0);
        transform.localRotation = Quaternion.Euler(rot);
        transform.localScale = Vector3.one;
        for (int i = 0; i < listPlans.Count; i++) {
            listPlans[i].transform.parent = null;
        }

        //fog
        colliderMap = transform.Find("ColliderMap").GetComponent<SceneMapCollider>();
        colliderMap.transform.rotation = Quaternion.identity;
        colliderMap.Init();
        fog = transform.Find("Fog").GetComponent<FogManager>();
        fog.Init();

        dollyTrack = transform.Find("DollyTrack").GetComponent<CinemachinePath>();

        musicSource = new Dictionary<string, AudioSource>();

        entryParams = new List<string>();

        currentPlanID = basePlanID;
        // The current plan is the base plan, as currentPlanID says; EnterScene sets it again.
        currentPlan = listPlans[currentPlanID];
        previousPlan = listPlans[0];

        currentMusicName = transform.name;
    }

    /// <summary>
    /// Calls Setup on every character in dicoCharacters.
    /// </summary>
    public void Setup() {
        foreach (var pair in dicoCharacters) {
            pair.Value.Setup();
        }
    }

    /// <summary>
    /// Places the scene on its base plan at once. With previousPlan equal to currentPlan,
    /// ChangeAmbiance only plays the current ambiance and ShowHidePlanObjects ends with the current
    /// plan's hidden objects hidden.
    /// </summary>
    public virtual void EnterScene() {
        gameObject.SetActive(true);
        currentPlanID = basePlanID;
        currentPlan = listPlans[currentPlanID];
        previousPlan = listPlans[currentPlanID];
        cameraDollyPos = basePlanID;
        SetLeftRightPlan();
        
        R.get.cameraManager.SetDolly(dollyTrack);
        R.get.cameraManager.ForcePlan();
        R.get.cameraManager.ForceUpdate();

        fog.SetOnPlan(currentPlan);

        R.get.ui.CheckShowHideButtonsRotate();

        OnEnterPlan();
        SetCharactersAnim();
        CheckEntryParams();

        EndEnterPlan();
        EndEnterScene();
    }

    public virtual void EnterSceneFromMap() {
        StartCoroutine(AnimEnterSceneFromMap());
    }

    /// <summary>
    /// Zooms back in from the map: camera and fog are set at once, the root's tilt and scale tween
    /// over 0.7 s, plan entry runs after 0.25 s, and input is allowed back only after 1.1 s in all.
    /// </summary>
    IEnumerator AnimEnterSceneFromMap() {
        colliderMap.Deactivate();
        
        currentPlan = listPlans[currentPlanID];
        previousPlan = listPlans[currentPlanID];
        cameraDollyPos = currentPlanID;
        R.get.cameraManager.TweenCamColorToNormal();
        SetLeftRightPlan();
        R.get.cameraManager.SetDolly(dollyTrack);
        R.get.cameraManager.ForcePlan();
        
        fog.TweenFogToPlanFromMap(currentPlan);
        // Keeps the current Y angle and tweens only the X and Z tilt back to zero.
        Vector3 rot = new Vector3(0, transform.localRotation.eulerAngles.y, 0);
        transform.DOLocalRotate(rot, 0.7f).SetEase(Ease.InOutQuad);
        transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.InOutQuad);   

        yield return new WaitForSeconds(0.25f);

        fog.SetAllMatsTransparent(false);
        OnEnterPlan();
        SetCharactersAnim();
        CheckEntryParams();
        ShowLights();

        
        OnExitMap();

        yield return new WaitForSeconds(0.55f);

        // After 0.8 s the tweens are done, so the dolly and the plans are put back under the scene
        // without a visible jump.
        dollyTrack.transform.parent = transform;
        dollyTrack.transform.localPosition = Vector3.zero;
        dollyTrack.transform.localRotation = Quaternion.identity;
        dollyTrack.transform.localScale = Vector3.one;
        for (int i = 0; i < listPlans.Count; i++) {
            listPlans[i].transform.parent = plansParent;
        }

        R.get.level.map.DisableMapCollider();
        yield return new WaitForSeconds(0.3f);
        // In level 6 the scene fades in its own music and starts the other two scenes' tracks
        // muted, e.g. scene 1 starts scenes 0 and 2; other IDs only fade in their own track.
        if (R.get.level.ID == 6) {
            R.get.audio.FadeIn(currentMusicName, 1);
            if (ID == 0) {
                R.get.audio.PlayMuted(R.get.level.listScenes[1].currentMusicName);
                R.get.audio.PlayMuted(R.get.level.listScenes[2].currentMusicName);
            } else if (ID == 1) {
                R.get.audio.PlayMuted(R.get.level.listScenes[0].currentMusicName);
                R.get.audio.PlayMuted(R.get.level.listScenes[2].currentMusicName);
            } else if (ID == 2) {
                R.get.audio.PlayMuted(R.get.level.listScenes[0].currentMusicName);
                R.get.audio.PlayMuted(R.get.level.listScenes[1].currentMusicName);
            }
        } else {
            R.get.audio.FadeIn(currentMusicName, 1);
        }
        R.get.ui.ShowHUD();
        R.get.level.AllowActions();
        R.get.cameraManager.AllowMove();
        R.get.level.AllowSceneChange();

        EndEnterPlan();
        EndEnterScene();
    }

    public void SetCharactersAnim() {
        foreach (InteractiveCharacter character in dicoCharacters.Values) {
            character.PlayCurrentAnim();
        }
    }

    /// <summary>
    /// Base version only clears entryParams; subclasses override it to react to them.
    /// </summary>
    public virtual void CheckEntryParams() {
        entryParams = new List<string>();
    }

    /// <summary>
    /// Setting isOn here turns on the per-frame SceneObject visibility checks in Update.
    /// </summary>
    public virtual void EndEnterScene() {
        isOn = true;
        CheckPersoNotifs();

        foreach (InteractiveObject interactiveObject in listInteractions) {
            interactiveObject.CheckIfVisible();
        }
    }

    /// <summary>
    /// Neighbours wrap only on a looped dolly: otherwise the first plan has no left plan and the
    /// last has no right plan.
    /// </summary>
    public void SetLeftRightPlan() {
        if (currentPlanID == 0 && !dollyTrack.m_Looped) {
            leftPlan = null;
        } else {
            leftPlan = listPlans[U.RealModulo(currentPlanID - 1, listPlans.Count)];
        }
        if (currentPlanID < listPlans.Count - 1 || dollyTrack.m_Looped) {
            rightPlan = listPlans[U.RealModulo(currentPlanID + 1, listPlans.Count)];
        } else {
            rightPlan = null;
        }
    }

    /// <summary>
    /// On an unlooped track with 4 waypoints, cameraDollyPos 3 is the end and the call does
    /// nothing. A move still running is stopped, so its pending OnEnterPlan and EndEnterPlan never
    /// run.
    /// </summary>
    public void NextPlan() {
        if (dollyTrack.m_Looped == false && cameraDollyPos >= (dollyTrack.m_Waypoints.Length - 1)) {
            return;
        }
        if (moveCoroutine != null) {
            StopCoroutine(moveCoroutine);
        }
        moveCoroutine = StartCoroutine(GoToNextPlan());
    }

    /// <summary>
    /// Snaps the root to the next plan's pose, then tweens the camera; OnEnterPlan runs 0.1 s later
    /// and EndEnterPlan 0.3 s after that.
    /// </summary>
    IEnumerator GoToNextPlan() {
        R.get.audio.Play("Rotation");
        R.get.ui.HideInstantAllObjectsNotif();

        R.get.cameraManager.SetVirtualHardLook();
        // On a looped track the last plan's next one is plan 0, as in GetPositionNextPlan.
        int nextPlanID = U.RealModulo(currentPlanID + 1, listPlans.Count);
        transform.position = listTransformMap[nextPlanID].position;
        Vector3 rot = new Vector3(0, listTransformMap[nextPlanID].rotation.y, 0);
        transform.localRotation = Quaternion.Euler(rot);
        transform.localScale = Vector3.one;
        R.get.cameraManager.InstantUpdateCameraTargetPosition();

        // previousPlan must be saved before currentPlan changes, as ShowHidePlanObjects and
        // ChangeAmbiance compare the two.
        previousPlan = currentPlan;
        // cameraDollyPos is incremented without wrapping while currentPlanID is wrapped to the
        // plan count.
        cameraDollyPos++;
        currentPlanID++;
        currentPlanID = U.RealModulo(currentPlanID, listPlans.Count);
        currentPlan = listPlans[currentPlanID];
        SetLeftRightPlan();
        R.get.cameraManager.TweenCameraToPlan(currentPlan, cameraDollyPos);
        
        fog.TweenFogToPlan(currentPlan);
        
        R.get.ui.CheckShowHideButtonsRotate();

        yield return new WaitForSeconds(0.1f);
        OnEnterPlan();
        CheckPersoNotifs();
        yield return new WaitForSeconds(0.3f);
        EndEnterPlan();        
    }
    /// <summary>
    /// Mirror of NextPlan: on an unlooped track nothing happens at dolly position 0.
    /// </summary>
    public void PreviousPlan() {
        if (dollyTrack.m_Looped == false && cameraDollyPos == 0) { return; }
        if (moveCoroutine != null) {
            StopCoroutine(moveCoroutine);
        }
        moveCoroutine = StartCoroutine(GoToPreviousPlan());
    }

    /// <summary>
    /// Same steps as GoToNextPlan, one plan back, with cameraDollyPos decremented without wrapping.
    /// </summary>
    IEnumerator GoToPreviousPlan() {
        R.get.audio.Play("Rotation");
        R.get.ui.HideInstantAllObjectsNotif();

        R.get.cameraManager.SetVirtualHardLook();
        int previousPlanID = U.RealModulo(currentPlanID - 1, listPlans.Count);
        transform.position = listTransformMap[previousPlanID].position;
        Vector3 rot = new Vector3(0, listTransformMap[previousPlanID].rotation.y, 0);
        transform.localRotation = Quaternion.Euler(rot);
        transform.localScale = Vector3.one;
        R.get.cameraManager.InstantUpdateCameraTargetPosition();

        previousPlan = currentPlan;
        cameraDollyPos--;
        currentPlanID--;
        currentPlanID = U.RealModulo(currentPlanID, listPlans.Count);
        currentPlan = listPlans[currentPlanID];
        SetLeftRightPlan();
        R.get.cameraManager.TweenCameraToPlan(currentPlan, cameraDollyPos);
        
        fog.TweenFogToPlan(currentPlan);

        R.get.ui.CheckShowHideButtonsRotate();

        yield return new WaitForSeconds(0.1f);
        OnEnterPlan();
        CheckPersoNotifs();
        yield return new WaitForSeconds(0.3f);
        EndEnterPlan();        
    }

    /// <summary>
    /// World positions of the neighbouring plans; unlike SetLeftRightPlan these do not check
    /// whether the dolly is looped.
    /// </summary>
    public Vector3 GetPositionPreviousPlan() {
        return listPlans[U.RealModulo(currentPlanID - 1, listPlans.Count)].transform.position;
    }
    public Vector3 GetPositionNextPlan() {
        return listPlans[U.RealModulo(currentPlanID + 1, listPlans.Count)].transform.position;
    }

    /// <summary>
    /// Same conditions as the guards in NextPlan and PreviousPlan.
    /// </summary>
    public bool CanGoNext() {
        if (dollyTrack.m_Looped == false && cameraDollyPos >= (dollyTrack.m_Waypoints.Length - 1)) { return false; }
        return true;
    }
    public bool CanGoPrevious() {
        if (dollyTrack.m_Looped == false && cameraDollyPos == 0) { return false; }
        return true;
    }

    /// <summary>
    /// Level 1 also refreshes the tutorial; then hidden objects, character animations and ambiance
    /// follow the new plan.
    /// </summary>
    public virtual void OnEnterPlan() {
        if (R.get.level.ID == 1) {
            R.get.ui.tuto.ShowCurrentState();
        }

        ShowHidePlanObjects();
        SetCharactersAnim();
        ChangeAmbiance();
    }
    public virtual void EndEnterPlan() { }

    /// <summary>
    /// The check keeps the ambiance from being stopped when the plan has not changed; the current
    /// ambiance is played either way.
    /// </summary>
    public virtual void ChangeAmbiance() {
        if (previousPlan != currentPlan) {
            previousPlan.StopAmbiance(0);
        }
        currentPlan.PlayAmbiance(0);
    }
     
    /// <summary>
    /// Previous plan's objects are shown first and current plan's hidden second, so an object
    /// listed in both plans ends hidden.
    /// </summary>
    public void ShowHidePlanObjects() {
        if (previousPlan.listHiddenObjects != null) {
            foreach (GameObject go in previousPlan.listHiddenObjects) {
                InteractiveObject io = go.transform.GetComponent<InteractiveObject>();
                if (io != null) {
                    io.Show();
                } else {
                    go.SetActive(true);
                }
            }
        }
        if (currentPlan.listHiddenObjects != null) { 
            foreach (GameObject go in currentPlan.listHiddenObjects) {
                InteractiveObject io = go.transform.GetComponent<InteractiveObject>();
                if (io != null) {
                    io.Hide();
                } else {
                    go.SetActive(false);
                }
            }
        }
    }

    public virtual void OnEnterMindMode() {
    }
    public virtual void OnExitMindMode() {
    }

    public void TweenToMap() {
        StartCoroutine(AnimTweenToMap());
    }

    /// <summary>
    /// Zooms out to the map: dolly and plans are detached so they stay put while the root tweens to
    /// the map pose, then fog turns transparent and the map collider is enabled 1.2 s after the
    /// start.
    /// </summary>
    IEnumerator AnimTweenToMap() {
        OnTweenToMap();
        
        isOn = false;

        currentPlan.StopAmbiance(0);

        // In level 6 the music of the level's first three scenes is paused, not just this scene's.
        if(R.get.level.ID != 6) {
            R.get.audio.FadeOutAndPause(currentMusicName);
        }
        else {
            R.get.audio.FadeOutAndPause(R.get.level.listScenes[0].currentMusicName);
            R.get.audio.FadeOutAndPause(R.get.level.listScenes[1].currentMusicName);
            R.get.audio.FadeOutAndPause(R.get.level.listScenes[2].currentMusicName);
        }

        dollyTrack.transform.parent = null;
        for (int i = 0; i < listPlans.Count; i++) {
            listPlans[i].transform.parent = null;
        }
        HideLights();
        transform.DOLocalMove(listTransformMap[currentPlanID].position, 0.5f).SetEase(Ease.InOutQuad);
        transform.DOLocalRotateQuaternion(Quaternion.Euler(listTransformMap[currentPlanID].rotation) , 0.4f).SetEase(Ease.InOutQuad);
        transform.DOScale(listTransformMap[currentPlanID].scale, 0.5f).SetEase(Ease.InOutQuad);

        yield return new WaitForSeconds(0.1f);
        fog.TweenFogToMap(this);
        
        yield return new WaitForSeconds(0.1f);
        fog.SetAllMatsTransparent(true);

        yield return new WaitForSeconds(0.7f);
        
        // The collider is moved to the miniature's map position with a fixed z and no rotation
        // before it is enabled.
        Vector3 worldPos = R.get.level.map.GetMiniSceneWorldPosition(ID);
        worldPos.z = -7.7f;
        colliderMap.transform.position = worldPos;
        colliderMap.transform.rotation = Quaternion.identity;
        yield return new WaitForSeconds(0.3f);
        colliderMap.Activate();
    }

    public virtual void OnTweenToMap() { }
    public virtual void OnSetOnMap() { }
    public virtual void OnExitMap() { }

    /// <summary>
    /// Instant form of the map pose, with no tweens. A stored scale whose x is 0 is treated as
    /// unset and replaced by one.
    /// </summary>
    public void SetOnMap() {
        gameObject.SetActive(true);
        fog.enabled = true;
        OnSetOnMap();
        
        HideInstantLights(); 

        transform.position = listTransformMap[currentPlanID].position;
        transform.rotation = Quaternion.Euler(listTransformMap[currentPlanID].rotation);
        if (listTransformMap[currentPlanID].scale.x == 0) {
            transform.localScale = Vector3.one;
        } else {
            transform.localScale = listTransformMap[currentPlanID].scale;
        }

        dollyTrack.transform.parent = null;
        // Only the dolly's Y angle is kept once it is detached.
        Vector3 rot = new Vector3(0, dollyTrack.transform.rotation.eulerAngles.y, 0);
        dollyTrack.transform.localRotation = Quaternion.Euler(rot);
        dollyTrack.transform.localScale = Vector3.one;

        fog.SetAllMatsTransparent(true);
        ShowHidePlanObjects();
        fog.SetFogToMap(this);
    }
    
    public void ShowOnMap() {
        StartCoroutine(AnimShowOnMap());
    }

    /// <summary>
    /// Shows the miniature's fog and enables its click collider 0.4 s later.
    /// </summary>
    IEnumerator AnimShowOnMap() {
        this.gameObject.SetActive(true);
        fog.enabled = true;
        SetCharactersAnim();
        CheckEntryParams();
        
        Vector3 worldPos = R.get.level.map.GetMiniSceneWorldPosition(ID);
        worldPos.z = -7.7f;
        colliderMap.transform.position = worldPos;
        colliderMap.transform.rotation = Quaternion.identity;
        fog.ShowFogOnMap(this);
        yield return new WaitForSeconds(0.4f);
        colliderMap.Activate();
    }
    public void CloseOnMap() {
        StartCoroutine(AnimCloseOnMap());
    }

    /// <summary>
    /// The collider is switched off first so the scene cannot be clicked during the 0.35 s fog
    /// fade.
    /// </summary>
    IEnumerator AnimCloseOnMap() {
        colliderMap.Deactivate();
        fog.HideFogOnMap();
        yield return new WaitForSeconds(0.35f);
        Hide();
    }
    /// <summary>
    /// Moves the scene to a fixed position and disables fog, leaving the GameObject active.
    /// </summary>
    public void Hide() {
        transform.position = new Vector3(-300, 100, 0);

        fog.enabled = false;
    }

    void OnDestroy() {
    }

    #region Lights
    /// <summary>
    /// Tweens each light back to its Init intensity over 0.3 s; HideLights tweens to zero over 0.2
    /// s and HideInstantLights sets zero at once.
    /// </summary>
    public void ShowLights() {
        for (int i = 0; i < listLights.Count; i++) {
            listLights[i].DOIntensity(listLightsIntensity[i], 0.3f).SetEase(Ease.OutQuad);
        }
        for (int i = 0; i < listFakeLights.Count; i++) {
            listFakeLights[i].enabled = true;
        }
    }
    public void HideLights() {
        for (int i = 0; i < listLights.Count; i++) {
            listLights[i].DOIntensity(0, 0.2f).SetEase(Ease.InQuad); 
        }
        for (int i = 0; i < listFakeLights.Count; i++) {
            listFakeLights[i].enabled = false;
        }
    }

    public void HideInstantLights() {
        for (int i = 0; i < listLights.Count; i++) {
            listLights[i].intensity = 0;
        }
        for (int i = 0; i < listFakeLights.Count; i++) {
            listFakeLights[i].enabled = false;
        }
    }

    /// <summary>
    /// Sets every real light but not the fake ones, and leaves listLightsIntensity unchanged, so
    /// ShowLights still restores the Init values.
    /// </summary>
    public void ChangeLightsIntensity(float intensity = 0) {
        for (int i = 0; i < listLights.Count; i++) {
            listLights[i].intensity = intensity;
        }
    }
    #endregion

    public void CheckPersoNotifs() {
        foreach (KeyValuePair<string, InteractiveObject> pair in dicoInteractions) {
            pair.Value.CheckShowNotif();
        }
    }

    /// <summary>
    /// One entry per interaction, holding its name and active flag; SetInteractiveObjectsState
    /// matches entries back by that name.
    /// </summary>
    public List<SaveSystem.InteractiveObjectState> GetInteractiveObjectsState() {
        return listInteractions.ConvertAll(x => new SaveSystem.InteractiveObjectState(x.name, x.IsActive()));
    }

    public void SetInteractiveObjectsState(List<SaveSystem.InteractiveObjectState> interactiveObjectStates) {
        for (int i = 0; i < listInteractions.Count; i++) {
            string intName = listInteractions[i].name;
            // An interaction with no saved entry gets a warning and keeps its current state.
            if (!interactiveObjectStates.TryFind(x => x.objectName == intName, out SaveSystem.InteractiveObjectState state)) { Debug.LogWarning("Can't SetInteractiveObjectsState(). Didn't found state for " + intName + " in interactiveObjectStates list."); continue; }

            if (state.active) {
                listInteractions[i].Activate();
            } else {
                listInteractions[i].Deactivate();
            }
        }        
    }

    /// <summary>
    /// While the scene is on and actions are not frozen, every SceneObject refreshes its fog
    /// visibility each frame.
    /// </summary>
    private void Update () {
        if(isOn == true && R.get.level.freezeAction == false) {
            foreach(SceneObject so in listSceneObjects) {
                so.CheckIfVisible();
            }            
        }
	}
    
}
