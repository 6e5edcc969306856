/*
 * Scene controller for the Peter scene in level 4. It drives the suitcase, tent, tree-cutting,
 * petroglyph and rock-pattern set pieces that other scripts request through level4. Init looks up
 * all scene objects by child path and hides later-stage content. Story methods then reveal that
 * content. Several actions come in pairs: the live version plays audio, tweens and saves; the
 * FromSave version jumps straight to the end state when rebuilding from a save. Plans 1–4 stay
 * inactive until OpenPlansAfterPeterOfficer or its save variant turns them on.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class PeterSceneLevel4 : Scene
{
    private Level4 parentLevelType;

    public Texture2D texAnchor;
    public Texture2D texGouv;
    public Texture2D texCanon;
    public Texture2D texTree;

    private GameObject cameraSuitcase;
    private Transform suitcaseTop;
    private Quaternion openSuitcaseQuat;

    private GameObject tree1Full;
    private GameObject tree1Cut;
    private GameObject tree2Full;
    private GameObject tree2Cut;
    private GameObject tree3Full;
    private GameObject tree3Cut;

    private GameObject cameraPeter;

    private Transform holderTree1;
    private Transform holderTree2;
    private Transform holderTree3;

    private Material matBigRock;
    private GameObject patternBigRock;

    private GameObject cameraTree1;
    private GameObject cameraTree2;
    private GameObject cameraTree3;

    public override void Init()
    {
        base.Init();

        parentLevelType = parentLevel as Level4;

        // Plans 1 to 4 start disabled; only the two OpenPlansAfterPeterOfficer methods turn them
        // back on, so listPlans must have at least five entries.
        listPlans[1].activated = false;
        listPlans[2].activated = false;
        listPlans[3].activated = false;
        listPlans[4].activated = false;


        // transform.Find returns null for a wrong path, so reading .gameObject here throws during
        // Init if the hierarchy is renamed.
        cameraSuitcase = transform.Find("Objects/Suitcase/Camera_folded").gameObject;
        suitcaseTop = transform.Find("Objects/Suitcase/suitcase_top");
        // The open-lid rotation is shared by the tweened and the instant opening, so both end in
        // the same pose.
        openSuitcaseQuat = Quaternion.Euler(-68.66f, -178.58f, -1.52f);

        tree1Full = transform.Find("Objects/Tree1/Full").gameObject;
        tree1Cut = transform.Find("Objects/Tree1/Cut").gameObject;
        tree2Full = transform.Find("Objects/Tree2/Full").gameObject;
        tree2Cut = transform.Find("Objects/Tree2/Cut").gameObject;
        tree3Full = transform.Find("Objects/Tree3/FullHolder").gameObject;
        tree3Cut = transform.Find("Objects/Tree3/Cut").gameObject;

        cameraPeter = transform.Find("Objects/Camera").gameObject;

        holderTree1 = transform.Find("Objects/Tree1/Holder");
        holderTree2 = transform.Find("Objects/Tree2/Holder");
        holderTree3 = transform.Find("Objects/Tree3/Holder");

        cameraTree1 = transform.Find("Objects/CameraTree1").gameObject;
        cameraTree2 = transform.Find("Objects/CameraTree2").gameObject;
        cameraTree3 = transform.Find("Objects/CameraTree3").gameObject;

        tree1Cut.SetActive(false);
        tree2Cut.SetActive(false);
        tree3Cut.SetActive(false);

        cameraPeter.SetActive(false);

        cameraTree1.SetActive(false);
        cameraTree2.SetActive(false);
        cameraTree3.SetActive(false);

        // sharedMaterial is used, so the texture set later in SetPatternRock changes every
        // renderer using this material, not just the rock.
        matBigRock = transform.Find("Objects/Petroglyphs/Rocks_pattern/GeoSphere017_pattern").GetComponent<MeshRenderer>().sharedMaterial;
        patternBigRock = transform.Find("Objects/Petroglyphs/Rocks_pattern/GeoSphere017_pattern").gameObject;
        patternBigRock.SetActive(false);

        // The petroglyphs and the Geiger stay off until the tent and plan steps turn them on.
        dicoInteractions["Petro1"].Deactivate();
        dicoInteractions["Petro2"].Deactivate();
        dicoInteractions["Petro3"].Deactivate();
        dicoInteractions["Petro4"].Deactivate();

        dicoInteractions["Geiger"].Deactivate();
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();

        // The intro interaction runs on each entry until level4 records okIntroPeter.
        if (!parentLevelType.okIntroPeter)
        {
            dicoInteractions["Intro"].Resolve();
        }
    }

    /// <summary>
    /// The lid tweens over 1.2 s with OutBack, so it overshoots slightly before settling on
    /// openSuitcaseQuat.
    /// </summary>
    public void OpenSuitcase()
    {
        R.get.audio.Play("SuitcaseOpen");
        suitcaseTop.DOLocalRotateQuaternion(openSuitcaseQuat, 1.2f).SetEase(Ease.OutBack);
    }

    public void OpenSuitcaseFromSave()
    {
        suitcaseTop.localRotation = openSuitcaseQuat;
    }

    public void OpenTent()
    {
        StartCoroutine(AnimOpenTent());
    }

    /// <summary>
    /// The tent is deactivated and the Geiger activated at once. The open sound and Tent_4.Open
    /// wait 1.65 s to line up with Mike's animation trigger.
    /// </summary>
    private IEnumerator AnimOpenTent()
    {
        dicoInteractions["Tent"].Deactivate();

        dicoInteractions["Geiger"].Activate();

        dicoCharacters["Mike"].animator.SetTrigger("SetOnOpenTent");

        yield return new WaitForSeconds(1.65f);

        R.get.audio.Play("TentOpen");

        (dicoInteractions["Tent"] as Tent_4).Open();
    }

    /// <summary>
    /// Same end state as AnimOpenTent without the delay or sound. The animator trigger is still set
    /// so Mike's pose matches.
    /// </summary>
    public void OpenTentFromSave()
    {
        dicoInteractions["Tent"].Deactivate();

        dicoInteractions["Geiger"].Activate();

        dicoCharacters["Mike"].animator.SetTrigger("SetOnOpenTent");
        (dicoInteractions["Tent"] as Tent_4).Open();
    }

    public void ShowCamera()
    {
        cameraPeter.SetActive(true);
        cameraSuitcase.SetActive(false);
    }

    /// <summary>
    /// Besides enabling plans 1–4, the live version sets the UI's shouldShowIntroRight flag and
    /// saves the petroglyph activations; the save variant below does neither.
    /// </summary>
    public void OpenPlansAfterPeterOfficer()
    {
        (dicoInteractions["Tent"] as Tent_4).Close();

        listPlans[1].activated = true;
        listPlans[2].activated = true;
        listPlans[3].activated = true;
        listPlans[4].activated = true;

        R.get.ui.shouldShowIntroRight = true;

        dicoInteractions["Petro1"].ActivateAndSave();
        dicoInteractions["Petro2"].ActivateAndSave();
        dicoInteractions["Petro3"].ActivateAndSave();
        dicoInteractions["Petro4"].ActivateAndSave();
    }

    public void OpenPlansAfterPeterOfficerFromSave()
    {
        (dicoInteractions["Tent"] as Tent_4).Close();

        listPlans[1].activated = true;
        listPlans[2].activated = true;
        listPlans[3].activated = true;
        listPlans[4].activated = true;

        dicoInteractions["Petro1"].Activate();
        dicoInteractions["Petro2"].Activate();
        dicoInteractions["Petro3"].Activate();
        dicoInteractions["Petro4"].Activate();
    }
    /// <summary>
    /// -1 means no tree has been selected yet.
    /// </summary>
    public int currentTree = -1;

    /// <summary>
    /// Resets all three trees to full, hides every cut version and turns off all tree cameras and
    /// Peter's camera, then applies only the chosen tree. Peter is reparented to that tree's holder
    /// with zeroed local position and rotation and set to the sitting idle animation. Any value
    /// other than 1–3 is stored but leaves every tree full and every camera off.
    /// </summary>
    public void SelectTree(int tree)
    {
        currentTree = tree;

        tree1Full.SetActive(true);
        tree2Full.SetActive(true);
        tree3Full.SetActive(true);

        tree1Cut.SetActive(false);
        tree2Cut.SetActive(false);
        tree3Cut.SetActive(false);

        cameraTree1.SetActive(false);
        cameraTree2.SetActive(false);
        cameraTree3.SetActive(false);

        cameraPeter.SetActive(false);

        if (tree == 1)
        {
            tree1Full.SetActive(false);
            tree1Cut.SetActive(true);

            cameraTree3.SetActive(true);

            dicoCharacters["Peter"].transform.parent = holderTree1;
            dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
            dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;

            dicoCharacters["Peter"].animator.Play("Sitting_idle");
        }
        else if (tree == 2)
        {
            tree2Full.SetActive(false);
            tree2Cut.SetActive(true);

            cameraTree2.SetActive(true);

            dicoCharacters["Peter"].transform.parent = holderTree2;
            dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
            dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;

            dicoCharacters["Peter"].animator.Play("Sitting_idle");
        }
        else if (tree == 3)
        {
            tree3Full.SetActive(false);
            tree3Cut.SetActive(true);

            cameraTree1.SetActive(true);

            dicoCharacters["Peter"].transform.parent = holderTree3;
            dicoCharacters["Peter"].transform.localPosition = Vector3.zero;
            dicoCharacters["Peter"].transform.localRotation = Quaternion.identity;

            dicoCharacters["Peter"].animator.Play("Sitting_idle");
        }
    }
    /// <summary>
    /// "none" until the first SetPatternRock call.
    /// </summary>
    public string currentPattern = "none";

    /// <summary>
    /// Shows the pattern rock and sets the _Alpha texture for the four known names. Any other
    /// string still shows the rock and stores the name but keeps the previous texture.
    /// </summary>
    public void SetPatternRock(string pattern)
    {
        currentPattern = pattern;

        patternBigRock.SetActive(true);

        if (currentPattern == "Cannon")
        {
            matBigRock.SetTexture("_Alpha", texCanon);
        }
        else if (currentPattern == "Rudder")
        {
            matBigRock.SetTexture("_Alpha", texGouv);
        }
        else if (currentPattern == "Anchor")
        {
            matBigRock.SetTexture("_Alpha", texAnchor);
        }
        else if (currentPattern == "Tree")
        {
            matBigRock.SetTexture("_Alpha", texTree);
        }
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips inactive children, so only petroglyphs
    /// that are currently active get Deactivate called.
    /// </summary>
    public void DeactivateAllPetro()
    {
        foreach (Petro_4 petro in transform.GetComponentsInChildren<Petro_4>())
        {
            petro.Deactivate();
        }
    }

    /// <summary>
    /// The glow fades in over 1 s; a second tween starts after a 1 s delay and fades it out over
    /// 0.5 s, so the whole pulse lasts 1.5 s. It reads the focused UI object, so that object must
    /// have a Cont/Glow child with a SpriteRenderer.
    /// </summary>
    public void ShowSymbolGlow()
    {
        SpriteRenderer sr = R.get.ui.currentFocus.transform.Find("Cont/Glow").GetComponent<SpriteRenderer>();

        sr.enabled = true;
        sr.DOFade(1f, 1f).SetEase(Ease.OutQuad);
        sr.DOFade(0f, 0.5f).SetDelay(1f).SetEase(Ease.InQuad);
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();
    }

    public void ClosePeter()
    {
        parentLevelType.ClosePeter();
    }
}
